// Stand-in for the NGUI widgets: a label's text and anchor, a texture widget's texture. Nothing is
// drawn; NGUI's tap reaches a script as the message OnClick, which the example sends.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public string text;
	public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
