/*
 * Wraps a centred UILabel made in Awake through UICreateC, so text, size, font size and position
 * are set through the button; every call but setLocation needs Awake to have made the label first.
 */
using UnityEngine;

/// <summary>
/// A button showing its text in a UILabel.
/// </summary>
public class ButtonC : MonoBehaviour
{
	private UILabel label;

	void Awake(){
		this.label = UICreateC.createLabel(gameObject, string.Empty);
		this.label.pivot = UIWidget.Pivot.Center;
	}

	public void setText(string text){
		this.label.text = text;
	}

	public void setSize(int w, int h){
		this.label.SetDimensions(w, h);
	}

	public void setLocation(float x, float y, float z){
		this.transform.localPosition = new Vector3(x, y, z);
	}

	public int FontSize {
		get { return this.label.fontSize; }
		set { this.label.fontSize = value; }
	}
}
