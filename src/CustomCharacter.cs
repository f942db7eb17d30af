/*
 * When the character is pressed, moves every child AudioSource to the main camera's z depth,
 * keeping x and y, and starts every child Baton's animation through its Play method.
 */
namespace Zalmera
{
using UnityEngine;

public class CustomCharacter : MonoBehaviour
{
    #region PRIVATE
    PickController pc;
    #endregion

	// Use this for initialization
	void Start () 
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
	}

    private void HandleMouseDown()
    {
        var audioS = GetComponentsInChildren<AudioSource>();

        foreach (var item in audioS)
        {
            if (item != null)
            {
                item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, Camera.main.transform.position.z);
            }
        }

        var batons = GetComponentsInChildren<Baton>();

        foreach (var item in batons)
        {
            if (item != null)
            {
                item.Play();
            }
        }
    }
}
}
