namespace Dallatia.Mobile.EAM.Core.Common
{
    public class Enums
    {
        /// <summary>
        /// Remove must stay 0: ManageProductService sends DELETE for 0 and POST for any other
        /// value.
        /// </summary>
        public enum DataOperationType
        {
            Remove = 0
        }
    }
}
