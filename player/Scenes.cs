using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What the game's scenes hold (engine scenes are not written): the first scene's game object and UI
// roots, and the "game" scene's cameras and Lua agent.
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "game")
            BuildGame();
    }

    // The first scene: CGame with its sound, listener, package and resources, and the UI roots under a canvas.
    public static void BuildFirst()
    {
        SceneManager.sceneBuilder = Build;
        Host.SceneText = TownScreen.Text;
        Object.DontDestroyOnLoad(new GameObject("EventSystem", typeof(EventSystem)));
        GameObject uiCam = new GameObject("UICamera", typeof(Camera));
        Camera cam = uiCam.GetComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = Screen.height / 2;
        uiCam.transform.position = new Vector3(0, 0, -100);
        Object.DontDestroyOnLoad(uiCam);
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        canvas.GetComponent<Canvas>().worldCamera = cam;
        GameObject bottom = UIRoot(canvas, "BottomUI");
        GameObject middle = UIRoot(canvas, "MiddleUI");
        GameObject top = UIRoot(canvas, "TopUI");
        GameObject mask = new GameObject("MaskObj", typeof(RectTransform));
        mask.transform.SetParent(canvas.transform, false);
        Object.DontDestroyOnLoad(canvas);

        GameObject game = new GameObject("Game");
        game.SetActive(false);
        CGame cgame = game.AddComponent<CGame>();
        cgame.m_TopUI = top;
        cgame.m_MiddleUI = middle;
        cgame.m_BottomUI = bottom;
        cgame.m_MaskObj = mask;
        game.AddComponent<CSound>().m_AudioClips = new System.Collections.Generic.List<CSound.AudioInfo>();
        game.AddComponent<AudioListener>();
        game.AddComponent<CPackage>();
        game.AddComponent<CResources>();
        game.SetActive(true);
    }

    static GameObject UIRoot(GameObject canvas, string name)
    {
        GameObject root = new GameObject(name, typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
        root.transform.SetParent(canvas.transform, false);
        RectTransform rt = (RectTransform)root.transform;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;
        // Its Canvas placed it as a root on the screen's centre; under the root canvas it lies on that canvas.
        rt.anchoredPosition = Vector2.zero;
        return root;
    }

    // The town scene: the operator with its cameras, and the Lua agent.
    static void BuildGame()
    {
        GameObject op = new GameObject("Operate");
        op.SetActive(false);
        COperate3DCamera operate = op.AddComponent<COperate3DCamera>();
        // Until a town is shown; the town's camera (Camera/CameraRoot, the main camera) then takes over.
        operate.camera3d = Cam("Camera3D", op);
        operate.bottomcamera2d = Cam("BottomCamera2D", op);
        operate.midcamera2d = Cam("MidCamera2D", op);
        operate.topcamera2d = Cam("TopCamera2D", op);
        op.SetActive(true);
        new GameObject("GameLuaAgent").AddComponent<CGameLuaAgent>();
    }

    static Camera Cam(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(Camera));
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<Camera>();
    }
}
