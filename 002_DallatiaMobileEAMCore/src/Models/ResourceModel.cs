/*
 * Names a resource group and holds its documents in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ResourceModel
    {
        #region Property
        public string ResourceName { get; set; }
        public List<DocumentModel> DocumentList { get; set; } = new List<DocumentModel>();
    }
    #endregion
}
