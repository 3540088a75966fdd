/*
 * Shows one child at a time, at index floor(Time.time * speed) among the children counted at
 * Start. Speed 0.5 at 3 seconds gives index 1, and past the last child all are hidden.
 */
using UnityEngine;

public class ShowCase : MonoBehaviour
{
    public float speed;
    public int childc;
    public GameObject grandChild;

    void Start()
    {
        childc = transform.childCount;
    }

    void Update()
    {
        int myChild = (int)Mathf.Floor(Time.time * speed);
        for (int i = 0; i < childc; i++)
        {
            if (i == myChild)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }


}
