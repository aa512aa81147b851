namespace CommonControls.PeriodicTable
{
    /// <summary>
    /// The element groups the table colors by; the numbers are the type attribute of Elements.xml.
    /// </summary>
    public enum PeriodicTableElementType
    {
        Nonmetal = 0,
        NobleGas = 1,
        AlkaliMetal = 2,
        AlkalineEarthMetal = 3,
        Metalloid = 4,
        Halogen = 5,
        PostTransitionMetal = 6,
        TransitionMetal = 7,
        Lanthanide = 8,
        Actinide = 9
    }
}
