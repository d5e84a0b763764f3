/*
 * Reads which UI object the event system has selected, stores it in selected, selects it again and
 * logs its name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMainHandler : MonoBehaviour
{
    [Header("GameObjects")]
    [SerializeField] private GameObject main_obj;
    [SerializeField] private GameObject options_obj;
    [SerializeField] private GameObject sound_obj;
    [SerializeField] private GameObject language_obj;
    [SerializeField] private GameObject creits_obj;
    [SerializeField] private GameObject selectMap_obj;

    public GameObject selected;

    public void SelectButton()
    {
        selected = EventSystem.current.currentSelectedGameObject;
        CheckButton();
    }

    private void CheckButton()
    {
        EventSystem.current.SetSelectedGameObject(selected);
        // With nothing selected, selected is null and reading its name throws.
        Debug.Log(selected.name);
    }

}
