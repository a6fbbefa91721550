namespace PlanetRiseSet
{
    /// <summary>
    /// A value type, so assigning or passing it copies all three fields.
    /// </summary>
    internal struct Location
    {
        public string name;
        public double keido;
        public double ido;
    }
}
