/*
 * Computes, at construction, the same rise, set, transit, altitude, magnitude, apparent size,
 * J2000 position and constellation figures as Sun and Uranus, here for Venus. It also finds the
 * date and the morning or evening side of the next greatest elongation. Each per-value method
 * makes its own Astronomy Engine call with the base class observer data and start time. The
 * constructor stores the results in order, since the text methods and the constellation lookup
 * read values set before them. The elongation figures are computed inside property setters that
 * ignore the assigned value, so assigning either property is what runs the search.
 */
using CosineKitty;
using System;

namespace PlanetRiseSet
{
    internal class Venus : CelestialBody
    {
        public DateTime Venusrisetime { get; set; }
        /// <summary>
        /// ApparentDiameter multiplies this by 2000 before dividing by a distance in metres.
        /// </summary>
        public double VenusDiameter { get; private set; } = 6051.8;
        public DateTime Venussettime { get; set; }
        public DateTime VenusCulTime { get; set; }
        public DateTime VenusCompareTime { get; set; }
        public double VenusAltitude { get; set; }
        public double VenusMag { get; set; }
        public double VenusApDiameter { get; set; }
        public double VenusRa { get; set; }
        public double VenusDec { get; set; }
        public string Constellation { get; set; }
        public string VenusriseTime_Text { get; set; }
        public string VenussetTime_Text { get; set; }
        public string VenusCulTime_Text { get; set; }
        /// <summary>
        /// This backing field for ElongDate keeps its default value until the ElongDate setter
        /// runs.
        /// </summary>
        private DateTime _elongdate;
        /// <summary>
        /// This backing field for Visibility stays null until the Visibility setter runs.
        /// </summary>
        private string _visibility;

        public Venus(double keido, double ido, DateTime time, DateTime compareTime) : base(keido, ido, time, compareTime)
        {
            this.Venusrisetime = Rise();
            this.Venussettime = Set();
            this.VenusCulTime = CulimationTime();
            this.VenusCompareTime = CulimationTime_Compare();
            this.VenusAltitude = Altitude();
            this.VenusMag = Mag();
            this.VenusApDiameter = ApparentDiameter();
            this.VenusRa = Ra();
            this.VenusDec = Dec();
            this.Constellation = Constellation_Caliculate(VenusRa, VenusDec);
            this.VenusriseTime_Text = Rise_Text();
            this.VenussetTime_Text = Set_Text();
            this.VenusCulTime_Text = Cul_Text();
            // The value on the right is the still-default backing field and is discarded. The
            // assignment only triggers the setter, which runs the search and fills _elongdate.
            this.ElongDate = _elongdate;
            // As above, this assignment triggers the Visibility setter, which fills _visibility.
            this.Visibility = _visibility;
        }
        
        public override string Rise_Text()
        { 
            DateTime defaultTime = new DateTime(1911, 11, 11);
            // This matches the sentinel Rise returns when Venus does not rise within one day of
            // UtcAstroTime.
            if (Venusrisetime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Venusrisetime.ToString("HH:mm");
            }
        }

        public override string Set_Text()
        { 
            DateTime defaultTime = new DateTime(1911, 11, 11);
            if (Venussettime == defaultTime)
            {
                return "-- : --";
            }
            else
            {
                return Venussettime.ToString("HH:mm");
            }
        }

        public override string Cul_Text()
        { 
            // Transits found from UtcAstroTime and from CompareTime that are under one second
            // apart count as the same instant, and the result is shown as dashes.
            if (Math.Abs(VenusCulTime.Ticks - VenusCompareTime.Ticks) < TimeSpan.TicksPerSecond)
            {
                return "-- : --";
            }
            else
            {
                return VenusCulTime.ToString("HH:mm");
            }
        }

        public override DateTime Rise()
        {
            var observer = new Observer(Ido, Keido, Elevation);
            // This searches at most one day ahead at ground height 0. A null result becomes the
            // sentinel that Rise_Text checks for.
            AstroTime? Venusrise = Astronomy.SearchRiseSet(Body.Venus, observer, Direction.Rise, UtcAstroTime, 1, 0);
            if (Venusrise != null)
            {
                return Venusrise.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime Set()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // This is the same one-day window as Rise, in the setting direction.
            AstroTime? Venusset = Astronomy.SearchRiseSet(Body.Venus, observer, Direction.Set, UtcAstroTime, 1, 0);
            if (Venusset != null)
            {
                return Venusset.ToUtcDateTime().AddHours(9);
            }
            else
            {
                return new DateTime(1911, 11, 11);
            }
        }

        public override DateTime CulimationTime()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // Hour angle 0 is the meridian, so this returns the first transit after UtcAstroTime,
            // with no day limit.
            HourAngleInfo VenusCulmination = Astronomy.SearchHourAngle(Body.Venus, observer, 0, UtcAstroTime);
            return VenusCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override DateTime CulimationTime_Compare()
        {
            // Started from CompareTime, this result is compared against VenusCulTime in Cul_Text.
            AstroTime compareTimeUtc = new AstroTime(CompareTime);
            Observer observerCompare = new Observer(Ido, Keido, Elevation);
            HourAngleInfo VenusCompareCulmination = Astronomy.SearchHourAngle(Body.Venus, observerCompare, 0, compareTimeUtc);
            return VenusCompareCulmination.time.ToUtcDateTime().AddHours(9);
        }

        public override double Altitude()
        {
            Observer observer = new Observer(Ido, Keido, Elevation);
            // This is the altitude in degrees at that transit, not at UtcAstroTime.
            HourAngleInfo VenusCulmination = Astronomy.SearchHourAngle(Body.Venus, observer, 0, UtcAstroTime);
            return VenusCulmination.hor.altitude;
        }

        public override double Mag()
        {
            // The magnitude at UtcAstroTime does not depend on the observer.
            IllumInfo magnitude = Astronomy.Illumination(Body.Venus, UtcAstroTime);
            return magnitude.mag;
        }

        public override double ApparentDiameter()
        {
            Observer observerApDiameter = new Observer(Ido, Keido, Elevation);
            Equatorial equator = Astronomy.Equator(Body.Venus, UtcAstroTime, observerApDiameter, EquatorEpoch.J2000, Aberration.Corrected);
            double VenusDistance = equator.dist * 1.495978707e+11;
            // Example at 0.5 AU: 1.21e7 m over 7.48e10 m is about 1.62e-4 rad, or roughly 33.4
            // arcseconds.
            return Math.Atan(VenusDiameter * 2000 / VenusDistance) * 57.29577951308232 * 3600;
        }

        public override double Ra()
        {
            Observer observerRa = new Observer(Ido, Keido, Elevation);
            // The coordinates are topocentric because the observer is passed, in the J2000 frame;
            // ra is in sidereal hours.
            Equatorial ra_dec = Astronomy.Equator(Body.Venus, UtcAstroTime, observerRa, EquatorEpoch.J2000, Aberration.Corrected);
            return ra_dec.ra;
        }

        public override double Dec()
        {
            Observer observerDec = new Observer(Ido, Keido, Elevation);
            Equatorial ra_dec = Astronomy.Equator(Body.Venus, UtcAstroTime, observerDec, EquatorEpoch.J2000, Aberration.Corrected);
            return ra_dec.dec;
        }

        public DateTime ElongDate
        {
            get { return _elongdate; }
            set
            {
                // Finds the next greatest elongation after UtcAstroTime and stores its time,
                // shifted by nine hours, whatever value was assigned.
                ElongationInfo date_elong = Astronomy.SearchMaxElongation(Body.Venus, UtcAstroTime);
                _elongdate = date_elong.time.ToUtcDateTime().AddHours(9);
            }
        }

        public string Visibility
        {
            get { return _visibility; }
            set
            {
                ElongationInfo date_elong = Astronomy.SearchMaxElongation(Body.Venus, UtcAstroTime);
                // Morning maps to the dawn eastern-sky label, and every other visibility value
                // maps to the evening western-sky label. The search is repeated here, so it
                // describes the same event as ElongDate.
                switch (date_elong.visibility.ToString())
                {
                    case "Morning":
                        _visibility = "明け方の東空";
                        break;
                    default:
                        _visibility = "夕方の西空";
                        break;
                }
            }
        }

        public override string Constellation_Caliculate(double ra, double dec)
        {
            // Receives VenusRa and VenusDec, in J2000 hours and degrees, and returns the
            // constellation abbreviation.
            ConstellationInfo constellation = Astronomy.Constellation(ra, dec);
            return constellation.Symbol;
        }
    }
}
