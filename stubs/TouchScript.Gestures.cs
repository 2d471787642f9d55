// A plain stand-in for the TouchScript plug-in (TouchScript.Gestures), which runs only inside Unity:
// the host's touch input taps the gesture by Tap.
using System;
using UnityEngine;

namespace TouchScript.Gestures {

	public class TapGesture : MonoBehaviour {
		public event EventHandler<EventArgs> Tapped;

		/// <summary>
		/// A touch on the object: it fires unless the object's Collider is off.
		/// </summary>
		public void Tap(){
			if(GetComponent<Collider>() is { enabled: false }) return;
			Tapped?.Invoke(this, EventArgs.Empty);
		}
	}
}
