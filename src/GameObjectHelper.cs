/*
 * Gives quick access to components on the same GameObject and to shared singletons. Each component
 * property looks up its component on first read and keeps it in a private field, so later reads
 * skip GetComponent. eventSystem, soundManager and modalControl return the current EventSystem or
 * the singleton instance on every read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CoreSystem;
using CoreSystem.SoundManager;

public class GameObjectHelper : MonoBehaviour
{
    private CanvasGroup m_canvasGroup;
    private RectTransform m_rectTransform;
    private GraphicRaycaster m_raphicRaycaster;
    private SpriteRenderer m_spriteRenderer;
    private Text m_text;
    private Image m_image;
    /// <summary>
    /// Settable position slot with no logic of its own in this class.
    /// </summary>
    public Vector2 storPosition { get; set; }

    #region Component when gettin
    /// <summary>
    /// EventSystem
    /// </summary>
    public EventSystem eventSystem
    {
        get
        {
            // Not cached, so it follows whichever EventSystem is current at the moment of reading.
            return EventSystem.current;
        }
    }
    /// <summary>
    /// CanvasGroup
    /// </summary>
    public CanvasGroup canvasGroup
    {
        get
        {
            // ?? checks the plain C# reference, not Unity's overloaded null test, so a component
            // destroyed after being cached is still returned as it is.
            m_canvasGroup = m_canvasGroup ?? GetComponent<CanvasGroup>();
            return m_canvasGroup;
        }
    }
    /// <summary>
    /// RectTransform
    /// </summary>
    public RectTransform rectTransform
    {
        get
        {
            m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();
            return m_rectTransform;
        }
    }
    /// <summary>
    /// SoundManager
    /// </summary>
    public SoundManager5 soundManager
    {
        get
        {
            return SoundManager5.Instance;
        }
    }

    /// <summary>
    /// GraphicRaycaster
    /// </summary>
    public GraphicRaycaster graphicRaycaster
    {
        get
        {
            m_raphicRaycaster = m_raphicRaycaster ?? GetComponent<GraphicRaycaster>();
            return m_raphicRaycaster;
        }
    }
    /// <summary>
    /// SpriteRenderer
    /// </summary>
    public SpriteRenderer spriteRenderer
    {
        get
        {
            m_spriteRenderer = m_spriteRenderer ?? GetComponent<SpriteRenderer>();
            return m_spriteRenderer;
        }
    }
    /// <summary>
    /// Text
    /// </summary>
    public Text text
    {
        get
        {
            m_text = m_text ?? GetComponent<Text>();
            return m_text;
        }
    }
    /// <summary>
    /// Image
    /// </summary>
    public Image image
    {
        get
        {
            m_image = m_image ?? GetComponent<Image>();
            return m_image;
        }
    }
    /// <summary>
    /// Modal
    /// </summary>
    public CoreModalControl modalControl
    {
        get
        {
            return CoreModalControl.Instance;
        }
    }
    #endregion

    void Start()
    {

    }
    void Update()
    {

    }


}
