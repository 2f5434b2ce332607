namespace IXRANEX.Image.ColorConversion
{
    /// <summary>
    /// Colour maps from a value in 0..1 to a colour.
    /// </summary>
    public enum RgbMap
    {
        /// <summary>Black to white.</summary>
        Grayscale,
        /// <summary>White to black.</summary>
        InverseGrayscale,
        /// <summary>Black through blue and cyan to white.</summary>
        Cold,
        /// <summary>Black through red and yellow to white.</summary>
        Hot,
        /// <summary>Dark blue through cyan, yellow and red to dark red.</summary>
        Jet,
        /// <summary>Jet from its red end to its blue end.</summary>
        InverseJet
    }
}
