/*
 * Draws a full-screen texture tinted with fadeColor at a shared alpha, and OnGUI moves that alpha
 * toward 1 or 0 at fadeSpeed per second. All state is static, so the static FadeIn and FadeOut
 * calls only change state that an existing EasyFader component then draws. The
 * instanceStartFadeOut overloads create that component, starting fully opaque and fading out. When
 * alpha reaches either end, an optional message is sent once to a target object.
 */
using UnityEngine;

public class EasyFader : MonoBehaviour {
    static Texture2D fadeOutTexture;   
    static Color fadeColor = Color.red;
    static float fadeSpeed = 0.3f;     
    static int drawDepth = -1;
    static public float alpha = 0.5f;
    /// <summary>
    /// +1 fades toward opaque, -1 toward clear.
    /// </summary>
    static int fadeDir = -1;
    static string Message;
    static GameObject Target;

    /// <summary>
    /// Creates the drawing object with whatever static state is current. Until a texture is set,
    /// nothing is drawn.
    /// </summary>
    static public void instance()
    {
        GameObject obj = new GameObject();
        obj.name = "EasyFader";
        obj.AddComponent<EasyFader>();

    }
    static public void instanceStartFadeOut(Color color, float speed,Texture2D texture)
    {
        fadeDir = -1;
        alpha = 1.0f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = texture;
        //intanse
        GameObject obj = new GameObject();
        obj.name = "IxvovexFadeInOut";
        obj.AddComponent<EasyFader>();
    }
    static public void instanceStartFadeOut(Color color, float speed)
    {
        fadeDir = -1;
        alpha = 1.0f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = CreateTexture();
        //intanse
        GameObject obj = new GameObject();
        obj.name = "IxvovexFadeInOut";
        obj.AddComponent<EasyFader>();
    }
    void OnGUI()
    {
        // On each OnGUI call, alpha moves by fadeSpeed times deltaTime; for example, speed 0.5
        // with deltaTime 0.02 moves it by 0.01.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        GUI.depth = drawDepth;
        fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
        GUI.color = fadeColor;
        if (fadeOutTexture != null)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

        // The exact comparison works because Clamp01 returns exactly 0 or 1 at the limits.
        if (alpha == 1.0f || alpha == 0.0f)
        {
            if (Message !=  null && Target != null)
            {
            
                Target.SendMessage(Message,SendMessageOptions.DontRequireReceiver);
                // Clearing both fields sends the message only once per fade.
                Message = null;
                Target = null;
            }
        }
    }

    static public void FadeIn(Color color, float speed,Texture2D texture, string message, GameObject target)
    {
        fadeDir = 1;
        // The 0.01 nudge moves a fully clear alpha off 0, so the end check does not fire before
        // the fade has started.
        alpha += 0.01f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = texture;
        Target = target;
        Message = message;
    }
    static public void FadeIn(Color color, float speed,Texture2D texture)
    {
        fadeDir = 1;
        alpha += 0.01f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = texture;
    }
    static public void FadeIn(Color color, float speed, string message, GameObject target)
    {
        alpha += 0.01f;
        fadeDir = 1;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = CreateTexture();
        Target = target;
        Message = message;
    }
    /// <summary>
    /// Uses the shared white texture, so the fade shows a plain colour.
    /// </summary>
    static public void FadeIn(Color color, float speed)
    {
        Texture2D t = CreateTexture();
        FadeIn(color, speed, t);
    }
    static public void FadeOut(Color color, float speed,Texture2D texture)
    {
        fadeDir = -1;
        // The 0.01 nudge moves a fully opaque alpha off 1, so the pending message waits for the
        // fade to reach 0.
        alpha -= 0.01f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = texture;
    }
    static public void FadeOut(Color color, float speed, string message, GameObject target)
    {
        fadeDir = -1;
        alpha -= 0.01f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = CreateTexture();
        Target = target;
        Message = message;
    }
    static public void FadeOut(Color color, float speed,Texture2D texture, string message, GameObject target)
    {
        fadeDir = -1;
        alpha -= 0.01f;
        fadeSpeed = speed;
        fadeColor = color;
        fadeOutTexture = texture;
        Target = target;
        Message = message;
    }
    static public void FadeOut(Color color, float speed)
    {
        Texture2D t = CreateTexture();
        FadeOut(color, speed,t);
    }
    static Texture2D whiteTexture;
    static Texture2D CreateTexture()
    {
        // A 1x1 white texture, so GUI.color alone sets the drawn colour. Made once and shared by
        // every fade.
        if (whiteTexture != null) return whiteTexture;
        Texture2D t = new Texture2D(1, 1);
        t.SetPixel(0, 0, Color.white);
        t.SetPixel(1, 0, Color.white);
        t.SetPixel(0, 1, Color.white);
        t.SetPixel(1, 1, Color.white);
        t.Apply();
        whiteTexture = t;
        return t;
    }

}
