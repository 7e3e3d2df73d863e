/*
 * Pulses this object's scale between min and max on scaled time, changing it by half the frame
 * time as a fraction, and resets it to unit scale on disable.
 */
using UnityEngine;

public class PopUp : MonoBehaviour
{

    #region Variables:

    public float max, min;
    public bool positive = true;

    public GameObject noaddbtn;

    #endregion

    void Start()
    {
        // Any inspector value is overwritten here, so the script always pulses its own object.
        noaddbtn = gameObject;
    }

    void Update()
    {
        if (noaddbtn.transform.localScale.x >= max)
        {
            positive = false;
        }
        else if (noaddbtn.transform.localScale.x <= min)
        {
            positive = true;
        }

        if (positive)
        {
            noaddbtn.transform.localScale = noaddbtn.transform.localScale * (1 + Time.deltaTime / 2);
        }
        else
        {
            noaddbtn.transform.localScale = noaddbtn.transform.localScale * (1 - Time.deltaTime / 2);
        }

    }

    void OnDisable()
    {
        if (noaddbtn != null)
            noaddbtn.transform.localScale = new Vector3(1, 1, 1);
    }

}
