namespace Analytics
{
	/// <summary>
	/// Enum denoting the status of an event recorded through an event log method.
	/// </summary>
	public enum EventRecordStatus
	{
		/// <summary>
		/// Failed to record the event.
		/// </summary>
		Failed,

		/// <summary>
		/// Event recorded successfully.
		/// </summary>
		Recorded,

		/// <summary>
		/// The number of unique event types exceeded the limit.
		/// </summary>
		UniqueCountExceeded,

		/// <summary>
		/// The number of parameters in the event exceeded the limit.
		/// </summary>
		ParamsCountExceeded,

		/// <summary>
		/// The number of logs exceeded the limit.
		/// </summary>
		LogCountExceeded,

		/// <summary>
		/// Event logging was delayed.
		/// </summary>
		LoggingDelayed
	};

	/// <summary>
	/// These enums denote different log levels possible in increasing order
	/// of stringency.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// Implicit values 0–3 follow declaration order, so None is the default. Inserting a member
		/// renumbers everything after it and breaks ordered comparisons.
		/// </summary>
		None,
		CriticalOnly,
		Debug,
		All
	};

	/// <summary>
	/// These enums denote different gender options supported as user properties.
	/// </summary>
	public enum UserGender
	{
		/// <summary>
		/// Implicit values: None is 0 and so is the value of an unset UserGender.
		/// </summary>
		None,
		Male,
		Female
	};
}
