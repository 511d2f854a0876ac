namespace GameDefine
{
	/// <summary>
	/// The layers of the home port's objects. The home port's taps are cast on the layer
	/// SimTapEventOnly alone (the mask 131072, 1 &lt;&lt; 17, in FleetSetControllerBase).
	/// </summary>
	public enum ObjectLayerType
	{
		SimTapEventOnly = 17,
	}
}
