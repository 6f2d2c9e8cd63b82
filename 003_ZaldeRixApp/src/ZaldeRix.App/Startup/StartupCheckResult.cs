namespace ZaldeRix.App.Startup;

/// <summary>
/// Outcome of one startup check: success, or failure with a message for the user.
/// </summary>
public sealed class StartupCheckResult
{
	private readonly bool _Succeeded;
	private readonly string _FailureMessage;

	public bool Succeeded
	{
		get { return _Succeeded; }
	}

	public string FailureMessage
	{
		get { return _FailureMessage; }
	}

	/// <summary>
	/// Private, so results come only from Ok or Fail. Ok always carries a null FailureMessage.
	/// </summary>
	private StartupCheckResult(bool succeeded, string failureMessage)
	{
		_Succeeded = succeeded;
		_FailureMessage = failureMessage;
	}

	public static StartupCheckResult Ok()
	{
		return new StartupCheckResult(true, null);
	}

	public static StartupCheckResult Fail(string failureMessage)
	{
		return new StartupCheckResult(false, failureMessage);
	}
}
