namespace Quabelix
{
    /// <summary>
    /// Block numbers of the settings moved as a whole (export, import, factory reset): the tag's
    /// storage blocks from TelegramCommandTypes.to_module (block 0) through ToModule.nfc (block 9),
    /// ten rows in all.
    /// </summary>
    public static class ConstantValues
    {
        public static class TelegramCommandTypes
        {
            public const int to_module = 0;
        }

        public static class ToModule
        {
            public const int nfc = 9;
        }
    }
}
