/*
 * Defines awaitable dialog calls: message dialogs with titles, text or a button label; an alert
 * returning a bool; and authentication or serial-number prompts returning event args, where
 * buttonOptions defaults to null.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dallatia.Mobile.EAM.Core.Interfaces
{
	public interface IEAMDialogService
	{
		Task ShowDialogAsync(string title, string message, string buttonText);

		Task ShowInformationDialogAsync(string message);

		Task ShowSuccessDialogAsync(string message);

		Task ShowErrorDialogAsync(string message);

		Task CloseOpendDialogsAsync();

		Task<bool> ShowAlertAsync(Alert alert);

		/// <summary>
		/// Overloaded on ProductModel and string, so passing a bare null literal is ambiguous and
		/// does not compile.
		/// </summary>
		Task<AuthenticationEventArgs> ShowAuthenticationDialogAsync(ProductModel product, List<string> buttonOptions = null);

		Task<AuthenticationEventArgs> ShowAuthenticationDialogAsync(string serialNumber, List<string> buttonOptions = null);

		Task<SerialValidationEventArgs> AskSerialNumberDialogAsync(ProductModel product, List<string> buttonOptions = null);
	}
}
