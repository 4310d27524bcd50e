/*
 * Bridges on-screen UI controls to gameplay. Movement and fire presses write the shared CInput
 * axes and the Fire1 button, while reload and weapon switching call the assigned CPlayer directly.
 * Each control swaps its Image sprite between pressed and idle. Direction codes are 0 up, 1 down,
 * 2 right and 3 left.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchJoystick : MonoBehaviour {
	
	public CPlayer player;
				
	public GameObject joystick;
	public GameObject fireBtn;
	public GameObject reloadBtn;
	public GameObject nextBtn;
	
	private Image joystickRenderer;
	private Image fireRenderer;
	private Image reloadRenderer;
	private Image nextRenderer;

	public Sprite spriteJoyIdle;
	public Sprite spriteJoyUp;
	public Sprite spriteJoyDown;
	public Sprite spriteJoyRight;
	public Sprite spriteJoyLeft;
	
	public Sprite spriteBtnPress;
	public Sprite spriteBtnIdle;

	private void Awake() {
		joystickRenderer = joystick.GetComponent<Image>();
		fireRenderer = fireBtn.GetComponent<Image>();
		reloadRenderer = reloadBtn.GetComponent<Image>();
		nextRenderer = nextBtn.GetComponent<Image>();
	}
	
	
	public void PressMove(int direction)
	{

		// Only the axis for the pressed direction changes, so holding up and right together sets
		// both axes. Any other code does nothing.
		if (direction == 0) {
			// move up
			CInput.SetAxis ("Vertical", +1.0f); 
			joystickRenderer.sprite = spriteJoyUp;
		} else if (direction == 1) {
			// move down
			CInput.SetAxis ("Vertical", -1.0f); 
			joystickRenderer.sprite = spriteJoyDown;
		} else if (direction == 2) {
			// move right
			CInput.SetAxis ("Horizontal", +1.0f); 
			joystickRenderer.sprite = spriteJoyRight;
		} else if (direction == 3) {
			// move left
			CInput.SetAxis ("Horizontal", -1.0f); 
			joystickRenderer.sprite = spriteJoyLeft;

		}
		
		

		
	}
	 
	public void UnpressMove( int direction)
	{


		// Releasing zeroes the whole axis for that pair and always shows the idle sprite, even if
		// another direction is still held.
		if (direction == 0 || direction == 1) {
			CInput.SetAxis ("Vertical", 0.0f);
		} else if (direction == 2 || direction == 3) {
			CInput.SetAxis ("Horizontal", 0.0f);
		} 

		joystickRenderer.sprite = spriteJoyIdle;
		
	}
	
	public void PressShoot() {
		CInput.SetButton ("Fire1", true); 
		fireRenderer.sprite = spriteBtnPress;
	}
	
	public void UnpressShoot()
	{
		CInput.SetButton ("Fire1", false); 
		fireRenderer.sprite = spriteBtnIdle;
	}

	public void PressReload()
	{
		reloadRenderer.sprite = spriteBtnPress;
	}
	
	public void UnpressReload()
	{
		// Reload and weapon switching act on release; the press only changes the sprite.
		player.ReloadWeapon ();
		reloadRenderer.sprite = spriteBtnIdle;
	}

	public void PressNextWepaon()
	{
		nextRenderer.sprite = spriteBtnPress;
	}
	
	public void UnpressNextWeapon()
	{
		player.NextWeapon();
		nextRenderer.sprite = spriteBtnIdle;
	}

}
