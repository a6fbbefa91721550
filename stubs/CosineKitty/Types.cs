// Replaces the NuGet package CosineKitty.AstronomyEngine here, which this machine's registry
// does not serve: only the types and members that src/ calls, with the package's names.
using System;

namespace CosineKitty
{
    public enum Body { Mercury, Venus, Mars, Jupiter, Saturn, Uranus, Neptune, Pluto, Sun, Moon }

    public enum Direction { Rise = +1, Set = -1 }

    public enum EquatorEpoch { J2000, OfDate }

    public enum Aberration { Corrected, None }

    public enum EclipseKind { Penumbral, Partial, Annular, Total }

    public enum Visibility { Morning, Evening }

    /// <summary>An instant, held as days since 2000-01-01 12:00 UT and in Terrestrial Time.</summary>
    public class AstroTime
    {
        private static readonly DateTime Origin = new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        internal readonly double ut;
        internal readonly double tt;

        public AstroTime(DateTime dateTime) : this((dateTime.ToUniversalTime() - Origin).TotalDays) { }

        internal AstroTime(double ut)
        {
            this.ut = ut;
            // Delta T in seconds, the polynomial of Espenak and Meeus for 2005-2050.
            double y = ut / 365.25;
            tt = ut + (62.92 + 0.32217 * y + 0.005589 * y * y) / 86400.0;
        }

        internal static AstroTime FromTerrestrial(double tt)
        {
            var time = new AstroTime(tt);
            return new AstroTime(tt - (time.tt - tt));
        }

        public DateTime ToUtcDateTime() => Origin.AddTicks((long)Math.Round(ut * TimeSpan.TicksPerDay));
    }

    /// <summary>A site on the Earth: geodetic latitude and east longitude in degrees, height in metres.</summary>
    public struct Observer
    {
        public readonly double latitude;
        public readonly double longitude;
        public readonly double height;

        public Observer(double latitude, double longitude, double height)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            this.height = height;
        }
    }

    public struct Equatorial
    {
        /// <summary>Right ascension in sidereal hours.</summary>
        public readonly double ra;
        /// <summary>Declination in degrees.</summary>
        public readonly double dec;
        /// <summary>Distance in astronomical units.</summary>
        public readonly double dist;

        internal Equatorial(double ra, double dec, double dist)
        {
            this.ra = ra;
            this.dec = dec;
            this.dist = dist;
        }
    }

    public struct Topocentric
    {
        /// <summary>Altitude above the horizon in degrees, refraction included.</summary>
        public readonly double altitude;

        internal Topocentric(double altitude) { this.altitude = altitude; }
    }

    public struct HourAngleInfo
    {
        public readonly AstroTime time;
        public readonly Topocentric hor;

        internal HourAngleInfo(AstroTime time, Topocentric hor)
        {
            this.time = time;
            this.hor = hor;
        }
    }

    public struct IllumInfo
    {
        /// <summary>Visual magnitude.</summary>
        public readonly double mag;

        internal IllumInfo(double mag) { this.mag = mag; }
    }

    public struct ConstellationInfo
    {
        /// <summary>The IAU three-letter symbol.</summary>
        public readonly string Symbol;

        internal ConstellationInfo(string symbol) { Symbol = symbol; }
    }

    public struct ElongationInfo
    {
        public readonly AstroTime time;
        public readonly Visibility visibility;

        internal ElongationInfo(AstroTime time, Visibility visibility)
        {
            this.time = time;
            this.visibility = visibility;
        }
    }

    public struct EclipseEvent
    {
        public readonly AstroTime time;

        internal EclipseEvent(AstroTime time) { this.time = time; }
    }

    public struct GlobalSolarEclipseInfo
    {
        public readonly EclipseKind kind;
        public readonly AstroTime peak;

        internal GlobalSolarEclipseInfo(EclipseKind kind, AstroTime peak)
        {
            this.kind = kind;
            this.peak = peak;
        }
    }

    public struct LocalSolarEclipseInfo
    {
        public readonly EclipseKind kind;
        public readonly EclipseEvent peak;

        internal LocalSolarEclipseInfo(EclipseKind kind, EclipseEvent peak)
        {
            this.kind = kind;
            this.peak = peak;
        }
    }

    public struct LunarEclipseInfo
    {
        public readonly EclipseKind kind;
        public readonly AstroTime peak;

        internal LunarEclipseInfo(EclipseKind kind, AstroTime peak)
        {
            this.kind = kind;
            this.peak = peak;
        }
    }
}
