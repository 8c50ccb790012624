// A stand-in for the Unity engine, not the engine: UI, selection events, scene loading and text, as
// far as the game's scripts and its example use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    /// <summary>A picture, shown while enabled.</summary>
    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    /// <summary>Holds the selected UI object and tells the old and new selections when it changes.</summary>
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            foreach (IDeselectHandler h in currentSelectedGameObject?.GetComponents<IDeselectHandler>() ?? [])
            {
                h.OnDeselect(new BaseEventData());
            }
            currentSelectedGameObject = selected;
            foreach (ISelectHandler h in selected?.GetComponents<ISelectHandler>() ?? [])
            {
                h.OnSelect(new BaseEventData());
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads the scenes that the host registered, by build index, at the start of the next frame.</summary>
    public static class SceneManager
    {
        internal static List<Action> s_Scenes = new List<Action>();
        internal static int s_Pending = -1;
        internal static int s_Active = -1;
        internal static bool s_Building;

        public static int sceneCountInBuildSettings => s_Scenes.Count;

        public static void LoadScene(int sceneBuildIndex) => s_Pending = sceneBuildIndex;

        /// <summary>Drops the loaded scene, then builds the new one; its objects wake in the frame that follows.</summary>
        internal static void LoadPending()
        {
            if (s_Pending < 0)
            {
                return;
            }
            s_Active = s_Pending;
            s_Pending = -1;
            DropScene();
            s_Building = true;
            s_Scenes[s_Active]();
            s_Building = false;
        }

        /// <summary>Destroys every root that DontDestroyOnLoad did not keep.</summary>
        internal static void DropScene()
        {
            foreach (GameObject g in GameObject.s_World.Where(g => g.transform.parent == null && !g.m_Keep).ToArray())
            {
                Object.Destroy(g);
            }
        }
    }
}

namespace TMPro
{
    /// <summary>A UI text.</summary>
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
