/*
 * Base view: on Awake it indexes the Buttons, Images and Texts beneath it, inactive ones included,
 * by object name, and wires each button's click to HandButton; subclasses extend HandButton and
 * turn presses into ViewEvents sent through OnSendMessage, which the presenter subscribes to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMono : MonoBehaviour {
    public Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    public Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();
    public Dictionary<string, Text> TextDict = new Dictionary<string, Text>();

    public Action<ViewEvent, object> OnSendMessage;

    protected virtual void Awake() {
        InitPanel();
    }

    protected virtual void InitPanel() {
        foreach (Button button in GetComponentsInChildren<Button>(true)) {
            GameObject go = button.gameObject;
            // Objects with the same name overwrite each other, so the later one in the search
            // wins.
            ButtonDict[button.name] = button;
            // go is captured per iteration, so each listener passes its own button.
            button.onClick.AddListener(() => HandButton(go));
        }
        foreach (Image image in GetComponentsInChildren<Image>(true)) {
            ImgDict[image.name] = image;
        }
        foreach (Text text in GetComponentsInChildren<Text>(true)) {
            TextDict[text.name] = text;
        }
    }

    protected virtual bool HandButton(GameObject btn) {
        if (btn.name == "btnClose") {
            HidePanel();
            return true;
        }
        return false;
    }

    public virtual void ShowPanel() {
        gameObject.SetActive(true);
    }

    public virtual void HidePanel() {
        gameObject.SetActive(false);
    }
}
