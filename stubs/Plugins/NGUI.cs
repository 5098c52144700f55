// Stand-in for NGUI: the widget, button, input, popup-list, progress and camera-helper members the game's scripts use; they hold their values, nothing is drawn. A click is SendMessage("OnClick") on the object.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIWidget : UIRect
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	/// <summary>No art is loaded, so the size stays as it is.</summary>
	public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = new Color(1f, 1f, 1f, 1f);
	public Color hover = new Color(1f, 1f, 1f, 1f);
	public Color pressed = new Color(1f, 1f, 1f, 1f);
	bool mEnabled = true;

	public bool isEnabled
	{
		get { return mEnabled; }
		set { mEnabled = value; }
	}
}

public class UIButton : UIButtonColor
{
	public string normalSprite = string.Empty;
	public string hoverSprite = string.Empty;
	public string pressedSprite = string.Empty;
	public string disabledSprite = string.Empty;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIPopupList : MonoBehaviour
{
	public enum Position { Above, Below }

	public List<string> items = new List<string>();
	public Position position = Position.Below;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIEventListener : MonoBehaviour { }

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

/// <summary>Moves toward nothing: there is no drag, so it is settled (disabled) on its first frame.</summary>
public class SpringPosition : MonoBehaviour
{
	protected void Update()
	{
		enabled = false;
	}
}

/// <summary>Holds the viewport settings; mCam is the camera on the same object, taken on Awake.</summary>
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	protected Camera mCam;

	protected void Awake()
	{
		mCam = GetComponent<Camera>();
	}
}
