/*
 * An addition quiz popup. BeginTest scales it in and builds a sum of two random small numbers with
 * three answer buttons, one of which holds the result. Each Chose method reports through
 * TestCompleted whether its button's value equals the result, then hides the popup;
 * CharacterUnlocker.BuyThis is one caller that opens it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Zalmera
{
    public class MaturityTest : MonoBehaviour
    {
		public static MaturityTest Instance;

        public Text Formula;
        public Text text_A;
        public Text text_B;
        public Text text_C;

        /// <summary>
        /// Values shown on the three answer buttons; each Chose method compares its own value with
        /// RESULT.
        /// </summary>
        int A, B, C;

        int RESULT;

        public System.Action<bool> TestCompleted;

        void Awake()
        {
			Instance = this;

            transform.localScale = Vector3.zero;
        }

        public void Close()
        {
            transform.localScale = Vector3.zero;
        }

        public void BeginTest()
        {
            transform.localScale = Vector3.one;

            // Integer Random.Range excludes the upper bound, so First is 0 to 5 and Second is 0 to
            // 4; the result stays within 0 to 9, the same range as the other choices.
            int First = Random.Range(0, 6);
            int Second = Random.Range(0, 5);

            Formula.text = First + " + " + Second + " =";

            RESULT = First + Second;

            // Picks which of the three buttons holds the correct result, 0 to 2.
            int rightSlot = Random.Range(0, 3);

            switch (rightSlot)
            {
                case 0:
                    A = RESULT;
                    // The other choices are drawn freely and may equal RESULT; for example, with 2
                    // + 3 and B drawn as 5, both A and B count as correct.
                    B = Random.Range(0, 10);
                    C = Random.Range(0, 10);
                    break;
                case 1:
                    B = RESULT;
                    A = Random.Range(0, 10);
                    C = Random.Range(0, 10);
                    break;
                case 2:
                    C = RESULT;
                    A = Random.Range(0, 10);
                    B = Random.Range(0, 10);
                    break;
            }

            text_A.text = A.ToString();
            text_B.text = B.ToString();
            text_C.text = C.ToString();
        }

        public void ChoseA()
        {
            if (A == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);
            }
            else
            { if (TestCompleted != null)
                    TestCompleted(false);
            }
            // The popup hides after any answer, right or wrong, and even when no listener is
            // attached.
            transform.localScale = Vector3.zero;
        }
        public void ChoseB()
        {
            if (B == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);
            }
            else
            { if (TestCompleted != null)
                    TestCompleted(false);
            }
            transform.localScale = Vector3.zero;
        }
        public void ChoseC()
        {
            if (C == RESULT)
            {
                if (TestCompleted != null)
                    TestCompleted(true);
            }
            else
            { if (TestCompleted != null)
                    TestCompleted(false);
            }
            transform.localScale = Vector3.zero;
        }

    }

}
