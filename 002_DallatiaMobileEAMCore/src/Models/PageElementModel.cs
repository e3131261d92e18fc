/*
 * One page element with its names, display type, id, value and option list. OptionList is null
 * unless assigned.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class PageElementModel
    {
        public string Name { get; set; }
        public string HtmlName { get; set; }
        public string DisplayType { get; set; }
        public string Id { get; set; }
        public string Value { get; set; }
        public string OptionListId { get; set; }
        public List<ElementOptionModel> OptionList { get; set; }
    }
}
