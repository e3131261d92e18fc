/*
 * Holds a role name and whether it is selected.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class MobileAppRole
    {
        private string roleName;
        private bool issSelected;

        /// <summary>
        /// The setters raise no change notification; the guard only skips rewriting an equal value.
        /// </summary>
        public string RoleName
        {
            get => roleName;
            set
            {
                if (roleName != value)
                {
                    roleName = value;
                }
            }
        }

        /// <summary>
        /// A plain bool flag, false by default, with the same guarded setter as RoleName.
        /// </summary>
        public bool IsSelected
        {
            get => issSelected;
            set
            {
                if (issSelected != value)
                {
                    issSelected = value;
                }
            }
        }
    }
}
