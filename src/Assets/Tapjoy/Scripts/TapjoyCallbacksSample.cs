using UnityEngine;


namespace TapjoyUnity
{
	/// <summary>
	/// A sample integration using TapjoyUnity's C# Callback System.
	/// This view-controller class can be added to a scene to receive
	/// Tapjoy's C# Callbacks in a MonoBehavior-specific way.
	///
	/// Add this script to a scene and link it to _callbackSender in
	/// your TapjoyUnityRuntimeManager instance variable in a scene.
	///
	/// </summary>
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		/// <summary>
		/// An example TapjoyCallbacksSample callback.
		/// </summary>
		public override string GetFyberUserId()
		{
			// Required override. This sample returns the same empty string on every call and keeps
			// no state.
			return string.Empty;
		}
	}
}
