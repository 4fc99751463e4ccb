/*
 * Base for plain-class managers that Managers builds and updates each frame.
 */
using UnityEngine;

public abstract class Manager {
	public Managers managers;
	public abstract void Update();
	public abstract void Reset();
}
