namespace Quabelix.AnalogModule
{
    /// <summary>
    /// Analog access of a slot: NONE for a digital slot, READONLY for an analog input unit, WRITE
    /// for an analog unit whose values can be written.
    /// </summary>
    public class ADTypes
    {
        public enum ReadWrite
        {
            NONE,
            READONLY,
            WRITE
        }
    }
}
