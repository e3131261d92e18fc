namespace Dallatia.Mobile.EAM.Core.Validations
{
    /// <summary>
    /// Serial validation codes; callers compare the names with the server's code text, so each
    /// name must be the server's code.
    /// </summary>
    public enum ErrorCode
    {
        ERRCD00 = 0,
        ERRCD01 = 1,
        ERRCD02 = 2,
        ERRCD15 = 15,
        ERRCD16 = 16
    }
}
