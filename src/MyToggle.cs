/*
 * Hides the assigned target object each time this component is enabled.
 */
using UnityEngine;

public class MyToggle : MonoBehaviour
{
    [SerializeField] private GameObject ToggleTarget;

    void OnEnable()
    {
        if (ToggleTarget.activeSelf)
        {
            ToggleTarget.SetActive(false);
        }
    }
}
