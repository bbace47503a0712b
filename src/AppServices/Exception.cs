using System.Collections.ObjectModel;

namespace Bralerio.AppServices.Exception
{
	public enum HandlerBahaviourType
	{
		None,
		DisplayAndLogError
	}

	public enum ErrorTypes
	{
		Validation
	}

	public enum SeverityTypes
	{
		High
	}

	/// <summary>One error: where it comes from and what it says.</summary>
	public class Error
	{
		public Error(ErrorTypes errorType, SeverityTypes severity, int errorNumber, string errorSource, string errorMessage)
		{
			ErrorType = errorType;
			ErrorSource = errorSource;
			ErrorMessage = errorMessage;
		}

		public ErrorTypes ErrorType { get; private set; }
		public string ErrorSource { get; private set; }
		public string ErrorMessage { get; private set; }
	}

	public class ErrorCollection : Collection<Error>
	{
		/// <summary>Gives the errors of one type, in the order they were added.</summary>
		public ErrorCollection Filter(ErrorTypes errorType)
		{
			ErrorCollection errors = new ErrorCollection();
			foreach (Error error in this)
			{
				if (error.ErrorType == errorType) errors.Add(error);
			}
			return errors;
		}
	}

	/// <summary>An exception that carries the errors found together.</summary>
	public class Exception : System.Exception
	{
		public Exception(ErrorCollection errors) : base(errors.Count > 0 ? errors[0].ErrorMessage : null)
		{
			Errors = errors;
		}

		public ErrorCollection Errors { get; private set; }
	}
}
