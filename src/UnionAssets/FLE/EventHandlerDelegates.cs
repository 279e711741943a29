namespace UnionAssets.FLE {
	/// <summary>
	/// EventHandlerFunction carries no data. DataEventHandlerFunction passes a CEvent.
	/// </summary>
	public delegate void EventHandlerFunction(); //custom delegate for native actions
	public delegate void DataEventHandlerFunction(CEvent e); //custom delegate for events with data dispatching
}
