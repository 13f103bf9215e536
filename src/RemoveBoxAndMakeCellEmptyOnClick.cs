/*
 * When its button is clicked, marks the parent cell empty, restarts the Clicker timer and destroys
 * this box.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveBoxAndMakeCellEmptyOnClick : MonoBehaviour
{
    private void OnEnable()
    {
        // Removing first keeps repeated enables from registering OnClick twice.
        GetComponent<Button>().onClick.RemoveListener(OnClick);
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        GetComponentInParent<Cell>().IsEmpty = true;
        SingletonBehaviour<Clicker>.Instance.StartTimer();    
        Destroy(this.gameObject);
    }
}
