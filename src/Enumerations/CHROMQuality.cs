namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    /// <summary>
    /// The quality class held in bits 7..6 of a status code.
    /// </summary>
    public enum CHROMQuality
    {
        Bad = 0,
        Uncertain = 1,
        Good = 2,
        GoodCascade = 3
    }
}
