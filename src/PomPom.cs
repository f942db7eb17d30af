/*
 * Shrinks a pom-pom to 70 percent in x and y when a teen character's container accepts it. It
 * restores full size when the pom-pom is pressed or removed.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera
{
    public class PomPom : MonoBehaviour {

        private PickController pc;

        void Start () {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += handleWasAccepted;
            pc.OnWasRemoved += handleWasRemoved;
            pc.OnMouseDown += HandleClick;
        }

        private void handleWasAccepted(Container cnt)
        {
            // The accepting container's parent must carry a CharController. For any type other
            // than teen girl or teen boy, the scale is left as it is.
            if(cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL || cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
            {
                transform.localScale = new Vector3(0.7f,0.7f,1);
            }
        }
    
        void HandleClick()
        {
            // A press always brings the scale back to 1, whatever container held the pom-pom.
            transform.localScale = new Vector3(1,1,1);
        }

        private void handleWasRemoved(Container cnt)
        {
            transform.localScale = new Vector3(1,1,1);
        }
    }

}
