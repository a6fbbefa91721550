/*
 * Abstract base for a sky object whose rise, set and culmination times, altitude, magnitude,
 * apparent size, coordinates and constellation are all computed by subclasses. The base only
 * stores the two observer coordinates and the instants it is given. The constructor also turns the
 * time into an AstroTime for the CosineKitty astronomy library.
 */
using CosineKitty;

namespace PlanetRiseSet
{
    internal abstract class CelestialBody
    {
        public DateTime UtcTime { get; set; }
        public DateTime CompareTime { get; set; }
        public AstroTime UtcAstroTime { get; set; }

        /// <summary>
        /// A public field defaulting to 10 that the constructor never sets, so callers change it
        /// after construction if needed.
        /// </summary>
        public double Elevation = 10;

        /// <summary>
        /// 経度
        /// </summary>
        public double Keido
        {
            get;
            set;
        }
        /// <summary>
        /// 緯度
        /// </summary>
        public double Ido
        {
            get;
            set;
        }

        public CelestialBody(double keido, double ido,DateTime time,DateTime compareTime)
        {
            Keido = keido;
            Ido = ido;
            UtcTime = time;
            CompareTime= compareTime;
            // UtcAstroTime is derived only here, so a later assignment to UtcTime through its
            // setter does not update it and the two can disagree.
            UtcAstroTime = new AstroTime(time);
        }

        public abstract DateTime Rise();
        public abstract DateTime Set();
        public abstract DateTime CulimationTime();
        public abstract DateTime CulimationTime_Compare();
        public abstract double Altitude();
        public abstract double Mag();
        public abstract double ApparentDiameter();
        public abstract double Ra();
        public abstract double Dec();
        public abstract string Rise_Text();
        public abstract string Set_Text();
        public abstract string Cul_Text();
        public abstract string Constellation_Caliculate(double ra, double dec);
    }
}
