using UnityEngine;

public class Przedmiot : MonoBehaviour {

	protected bool mDestroyed;
	protected Rigidbody2D body;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Base items are indestructible; subclasses override to take damage and return true when
	/// destroyed.
	/// </summary>
	public virtual bool Strike(int force) {
		return false;
	}

	public bool isDestroyed() {
		return mDestroyed;
	}

	public Rigidbody2D getBody() {
		return body;
	}
}
