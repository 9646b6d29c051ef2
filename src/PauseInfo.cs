/*
 * Bundles a pause type, whether to pause, and an optional callback.
 */
using UnityEngine;

public class PauseInfo {
	public PauseType pauseType;
	public bool pause;
	public System.Action cb;
}
