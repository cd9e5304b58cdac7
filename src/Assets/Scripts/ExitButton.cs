/*
 * Exposes a Quit method that closes the running application.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	public void Quit()
	{
        Application.Quit();
	}
}
