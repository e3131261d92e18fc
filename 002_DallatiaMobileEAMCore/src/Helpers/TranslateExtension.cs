using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// translate extension class for multi language support.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// text resource field.
        /// </summary>
        #region RESOURCES

        private readonly string ResourceId = "Dallatia.Mobile.EAM.Core.Resources.AppResource";

        #endregion RESOURCES

        /// <summary>
        /// gets or sets text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// return respective language culture value.
        /// </summary>
        /// <param name="serviceProvider">service provider.</param>
        /// <returns>return string.</returns>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing key returns null instead of looking it up.
            if (Text == null)
            {
                return null;
            }

            // The resource manager is built on every call; ResourceId must match the embedded
            // resource name in this assembly.
            ResourceManager resourceManager = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);

            // GetString returns null for a key that is not in the resources.
            return resourceManager.GetString(Text, CultureInfo.CurrentCulture);
        }
    }
}
