namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Reply of UpdateEPASGroup, the same code and message as every general response.
    /// </summary>
    public class UpdateGroupResponseObject : GeneralResponceObject
    {
    }
}
