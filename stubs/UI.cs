// A plain stand-in for the Unity engine's UI: buttons, texts and images.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable { get; set; } = true;
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			/// <summary>
			/// Only listeners added in code are held; Unity's event also calls listeners set in the
			/// Inspector.
			/// </summary>
			readonly List<Action> listeners = new List<Action> ();

			public void AddListener (Action call)
			{
				listeners.Add (call);
			}

			public void Invoke ()
			{
				foreach (Action call in listeners.ToArray ()) {
					call ();
				}
			}
		}
	}

	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
