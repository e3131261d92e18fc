/*
 * Two flags: whether a product is regional, and whether to go on to product details.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class IsRegionalProduct
    {
        public bool IsRegional { get; set; }
        public bool NavigateToProdDetails { get; set; }
    }
}
