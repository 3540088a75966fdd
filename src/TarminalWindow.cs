/*
 * Holds the references shared by terminal windows: the window object, a typewriter, and the
 * command and error texts. DeleteWindow destroys the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;

public class TarminalWindow : MonoBehaviour
{
	public GameObject			tarminalWindow;
	public UITextTypeWriter		typeWriter;
	public Text					commandText;
	public Text					errorMessageText;

	void Start () {}

	// 消す
	public void DeleteWindow()
	{
		Destroy(gameObject);
	}
}
