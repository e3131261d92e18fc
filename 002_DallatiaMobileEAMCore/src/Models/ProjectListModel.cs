/*
 * Is itself a List of ProjectModel, with ProjectModels returning that same instance, plus a
 * heading and a visibility flag.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProjectListModel : List<ProjectModel>
    {
        #region Property
        public List<ProjectModel> ProjectModels => this;
        public string Heading { get; set; }
        public bool IsHeadingVisible { get; set; }
    }
    #endregion
}
