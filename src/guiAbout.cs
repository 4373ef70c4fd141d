/*
 * In menu 1, draws a panel at the top right that hangs mostly above the screen and can be dragged
 * down with the mouse. On release it eases back up. Its size is fixed from the screen height on
 * the first GUI pass, and a sound object is spawned once at each switch between dragging and
 * snapping back.
 */
using UnityEngine;

public class guiAbout : MonoBehaviour
{
	public Texture2D tex_about;
	public GameObject go_soundDown;
	public GameObject go_soundUp;
	private bool b_moveDown;
	private bool b_doOnce=true;
	private Vector2 v2_size;
	private Rect r_about;
	private float f_yPosition;
	private float f_yPositionTarget;
	private bool b_mouseDown;
	private _guiMenuManager menuManager;
	
	void Start()
	{
		menuManager=gameObject.GetComponent<_guiMenuManager>();
		f_yPosition=-10000;		
	}
	
	void OnGUI()
	{
		if(menuManager.i_activeMenu == 1)
		{
			if(b_doOnce)
			{
				v2_size=new Vector2(Screen.height*0.7f*0.95f,Screen.height*0.95f);
				f_yPositionTarget=-v2_size.y*0.81f;
				b_doOnce=false;
			}
			GUI.depth=-20;
			
			if(Input.GetMouseButton(0))
			{
			// The hit test uses the previous pass's rectangle, and flips mouse y because GUI
			// coordinates start at the top.
			if(r_about.Contains(new Vector3(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
				{
					b_mouseDown=true;
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				b_mouseDown=false;
			}
			
			if(b_mouseDown)
			{
				m_moveDown();
			}else
			{
				m_snapUp();
			}
			r_about=new Rect(Screen.width-1.1f*v2_size.x,f_yPosition,v2_size.x,v2_size.y);
			GUI.DrawTexture(r_about,tex_about);	
		}
	}
	void m_snapUp()
	{
		if(b_moveDown)
		{
			b_moveDown=false;
			
			Instantiate(go_soundUp,transform.position,Quaternion.identity);
			
		}
		f_yPosition=Mathf.Lerp(f_yPosition,f_yPositionTarget,Time.deltaTime*10);
					
	}
	void m_moveDown()
	{
		if(!b_moveDown)
		{
			b_moveDown=true;
			
			Instantiate(go_soundDown,transform.position,Quaternion.identity);
			
		}
		if(f_yPosition<0)
		{
			// The panel follows the mouse so the cursor sits 10% of the panel height above its
			// bottom edge. Once y reaches 0 or more, it stays pinned at 0 until the button is
			// released.
			f_yPosition=Screen.height-Input.mousePosition.y-v2_size.y+v2_size.y*0.1f;
		}else
		{
			f_yPosition=0;
		}
		
		return;
	}
}
