namespace Dradanor.Mobile.App.Core.Models.Settings;

/// <summary>
/// Idle time out is time active user can idle on app.
/// </summary>
public enum IdleTimeOut
{
	/// <summary>
	/// Logs out the user instantly upon app backgrounding.
	/// </summary>
	Instant = 0,

	/// <summary>
	/// Five minute idle time.
	/// </summary>
	Five = 5,

	/// <summary>
	/// Ten minute idle time.
	/// </summary>
	Ten = 10,

	/// <summary>
	/// Twenty minute idle time.
	/// </summary>
	Twenty = 20,
}
