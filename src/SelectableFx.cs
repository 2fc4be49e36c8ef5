using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// A simple ui button script that implements Unity's EventSystems interfaces to allow for mouse
/// input on UI elements. Using the OnOver functions, we will shift the icon by a few pixels as if
/// the icon was being pressed or clicked when the mouse rolls over the object.
/// 
/// This will also trigger a sfx for button clicks when the element is pressed and released.
/// </summary>
public class SelectableFx : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	#region FIELDS

	[SerializeField]
	private RectTransform TfmIcon;  // GFX Icon element the user sees

	private Selectable  Selector;   // UI element clicked
	/// <summary>
	/// This is a fraction of the icon's height, not pixels. A 40 pixel tall icon moves down 2
	/// pixels.
	/// </summary>
	private const float ShiftPct = -0.05f;   // If the icon has a height of 100 pixels, shift it by 5 pixels
	private bool        IsDown;     // The pointer is currently down
	private AudioSource AudSrc;     // Audio source for the button sfx
	#endregion

	#region MONOBEHAVIOURS
	
	/// <summary>
	/// Get the selectable on this object and add an audio source for the sfx.
	/// </summary>
	void Awake()
	{
		Selector = GetComponent<Selectable>();

		// A dedicated source is added at runtime so each button plays its own sound on the UI
		// mixer group.
		AudSrc               = gameObject.AddComponent<AudioSource>();
		AudSrc.playOnAwake   = false;
		AudSrc.outputAudioMixerGroup = AudioBank.Get.GrpUI;
	}
	#endregion

	#region POINTER EVENTS

	/// <summary>
	/// Get the height of the ui element and shift the icon by the shift percentage value.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		// Presses on a non-interactable selectable neither move the icon nor change IsDown.
		if (Selector.IsInteractable())
		{
			IsDown = true;
			ShiftIcon(IsDown);
			PlaySfx(true);
		}
	}

	/// <summary>
	/// Return the icon back to its original position and play the sfx if the pointer
	/// is still over this object.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		if (Selector.IsInteractable())
		{
			IsDown = false;
			ShiftIcon(IsDown);
			// The up sound plays only if the release happens over this button, so dragging off and
			// letting go is silent.
			if (eventData.hovered.Contains(gameObject))
				PlaySfx(false);
		}
	}

	/// <summary>
	/// Run the shift icon event if this was from a drag event.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData)
	{
		// IsDown is still true when a held pointer drags back onto the button, so the pressed
		// offset comes back.
		ShiftIcon(IsDown);
	}

	/// <summary>
	/// Return the icon back to zero since the mouse has exited.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		// Leaving resets the icon but keeps IsDown, so the press can show again if the pointer
		// returns.
		ShiftIcon(false);
	}
	#endregion

	#region CLICK METHODS

	/// <summary>
	/// Either shift the icon or reset it. Simple bool here to decide which option to take.
	/// </summary>
	private void ShiftIcon(bool down)
	{
		if (down)
			TfmIcon.anchoredPosition = new Vector2(0, ShiftPct * TfmIcon.rect.height);
		else
			TfmIcon.anchoredPosition = Vector3.zero;
	}

	/// <summary>
	/// Play the button down clip for the pointer down, otherwise play the up sfx.
	/// </summary>
	/// <param name="down">If set to <c>true</c> play the down sfx.</param>
	private void PlaySfx(bool down)
	{
		if (down)
			AudioWrap.Play(AudCat.Sfx, AudSrc, AudioBank.Get.ButtonDown);
		else
			AudioWrap.Play(AudCat.Sfx, AudSrc, AudioBank.Get.ButtonUp);			
	}
	#endregion
}
