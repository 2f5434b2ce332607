using System;

namespace IXRANEX.Illumination
{
    /// <summary>
    /// An optical filter of a filter library or filter position. Two filters are equal when all
    /// their values are.
    /// </summary>
    public class OpticalFilter : ICloneable
    {
        public Guid GuidID { get; set; }

        public string ProductName { get; set; }

        public OpticalFilterType Type { get; set; }

        /// <summary>
        /// Lower edge of the pass band in nm.
        /// </summary>
        public int PassBandMin { get; set; }

        /// <summary>
        /// Upper edge of the pass band in nm.
        /// </summary>
        public int PassBandMax { get; set; }

        public string Supplier { get; set; }

        public string PartNumber { get; set; }

        /// <summary>
        /// True for the types that stand for no filter: None and NoFilter.
        /// </summary>
        public bool IsNoFilterType
        {
            get { return Type == OpticalFilterType.None || Type == OpticalFilterType.NoFilter; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as OpticalFilter;
            return other != null && GuidID == other.GuidID && ProductName == other.ProductName && Type == other.Type
                && PassBandMin == other.PassBandMin && PassBandMax == other.PassBandMax
                && Supplier == other.Supplier && PartNumber == other.PartNumber;
        }

        public override int GetHashCode()
        {
            return GuidID.GetHashCode();
        }

        /// <summary>
        /// Name, type and pass band, for example "BP 550 (BandPass 500-600 nm)".
        /// </summary>
        public string ToShortString()
        {
            return string.Format("{0} ({1} {2}-{3} nm)", ProductName, Type, PassBandMin, PassBandMax);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Supplier) ? ToShortString() : ToShortString() + ", " + Supplier;
        }
    }
}
