using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using Bralerio.AppServices.Exception;
using Bralerio.Windows.Forms.InfragisticsExtended;

namespace Bralerio.Windows.Forms.VMGold
{
	/// <summary>
	/// Base of the application's forms. The dialogs close on Escape from their own KeyDown
	/// handlers, so the form sees keys before its controls do.
	/// </summary>
	public class BaseForm : Form
	{
		public BaseForm()
		{
			KeyPreview = true;
		}

		/// <summary>
		/// DisplayAndLogError shows the error's message under the AppName setting and writes the
		/// error to the trace log; None does neither.
		/// </summary>
		protected void ProcessError(System.Exception exception, HandlerBahaviourType handlerBehaviour)
		{
			if (handlerBehaviour == HandlerBahaviourType.DisplayAndLogError)
			{
				Trace.TraceError(exception.ToString());
				UltraMessageBox.Show(exception.Message, ConfigurationManager.AppSettings["AppName"], MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>Base of the miscellaneous dialogs.</summary>
	public class BaseMiscellaneousForm : BaseForm
	{
	}
}
