using UnityEngine;
 
public class Example : MonoBehaviour
{

    void OnGUI( )
    {
        // The button covers the middle half of the screen width and a fifth of its height.
        if ( GUI.Button( new Rect( Screen.width / 4, Screen.height / 10, Screen.width / 2, Screen.height / 5 ), "Send events" ) )
		{
			//Call this method in reaction to a GUI button click as an example.
			Apsalar.SendEvent("BUTTON PRESSED IPAD");
			System.Console.WriteLine("Button Has Been Pressed");
		}
		
    }
	
}
