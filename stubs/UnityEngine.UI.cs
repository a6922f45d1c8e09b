// Stand-in for Unity's UI, EventSystems and SceneManagement members that this project calls (not Unity itself).
// The host delivers presses and clicks through the pointer interfaces, as Unity's event system does.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems {
    public class PointerEventData {
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI {
    public class Button : Behaviour, IPointerClickHandler {
        public class ButtonClickedEvent {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) {
                listeners.Add(call);
            }

            internal void Invoke() {
                foreach (Action call in listeners.ToArray()) {
                    call();
                }
            }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click reaches onClick only on an active, interactable button.
        public void OnPointerClick(PointerEventData eventData) {
            if (gameObject.activeInHierarchy && interactable) {
                onClick.Invoke();
            }
        }
    }

    public class Image : Behaviour {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The host registers how each scene is built (a stand-in's own member: Unity reads scene files).
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        // At the end of the frame the scene's objects go and the named scene is built.
        public static void LoadScene(string sceneName) {
            Console.WriteLine("scene: " + sceneName);
            PlayerLoop.sceneToLoad = sceneName;
        }
    }
}
