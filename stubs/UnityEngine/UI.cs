// Stand-in for Unity's UI (UnityEngine.UI): the members that the scripts use, written from their calls.
using UnityEngine;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>Its image is the Image on its own object.</summary>
	public class Button : Behaviour {
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
}
