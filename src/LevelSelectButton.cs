using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Menu level button that shows rating icons and, once clicked and no swipe is in progress, fades
/// out and loads its level.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    /// <summary>
    /// The up sprite.
    /// </summary>
    public Sprite upSprite;

    /// <summary>
    /// The down sprite.
    /// </summary>
    public Sprite downSprite;

    /// <summary>
    /// The label holding the level number.
    /// </summary>
    public GameObject levelLabel;

    /// <summary>
    /// Text of label.
    /// </summary>
    private TextMesh levelText;

    /// <summary>
    /// The level number that this button leads to.
    /// </summary>
    private int levelNumber;

    /// <summary>
    /// The position of the button.
    /// </summary>
    private Vector3 position;

    /// <summary>
    /// The first rating icon.
    /// </summary>
    public GameObject ratingIcon1;

    /// <summary>
    /// The second rating icon.
    /// </summary>
    public GameObject ratingIcon2;

    /// <summary>
    /// The third rating icon.
    /// </summary>
    public GameObject ratingIcon3;

    /// <summary>
    /// The renderer of this button.
    /// </summary>
    private SpriteRenderer renderer;

    /// <summary>
    /// Whether or not the level is changing.
    /// </summary>
    bool changeLevel;

	/// <summary>
	/// Whether or not the level select button is clicked.
	/// </summary>
    private bool isClicked;

    /// <summary>
    /// The faders control.
    /// </summary>
    private FaderControl fader;

    /// <summary>
    /// Number of frames checked since last click.
    /// </summary>
    int framesChecked;

    /// <summary>
    /// The time since the click.
    /// </summary>
    private float timeSinceClick;

    /// <summary>
    /// The sprite renderers.
    /// </summary>
    private List<SpriteRenderer> spriteRenderers;

    // Use this for initialization
    void Start()
    {
        this.renderer = this.gameObject.GetComponent<SpriteRenderer>();
        this.renderer.sprite = this.upSprite;
        this.fader = GameObject.Find("LevelFader").GetComponent<FaderControl>();
    }

    // Update is called once per frame
    void Update()
    {
        if (changeLevel)
        {
            // The scene loads only after the fader has run its full fadeTime.
            if (timeSinceClick >= fader.fadeTime)
            {
                this.changeLevel = false;
                timeSinceClick = 0;
                // Level 1 goes to the tutorial until it has a score.
                if (this.levelNumber != 1)
                {
                    LevelIndex.goToLevel(this.levelNumber);
                }
                else
                {
                    if (GameScores.currentLevelScores.ContainsKey("Level 1"))
                    {
                        Application.LoadLevel("Level1");
                    }
                    else
                    {
                        Application.LoadLevel("StartTutorial");
                    }
                }
            }
            else
            {
                timeSinceClick += Time.deltaTime;
            }
        }
        if (this.isClicked)
        {
            // A click during a swipe is held for a frame or two, then dropped if the swipe goes
            // on.
            if (!CameraControl.isSwiping)
            {
                this.changeLevel = true;
                this.fader.startFade();
                this.isClicked = false;
            }
            else
            {
                this.framesChecked++;
                if (this.framesChecked > 1)
                {
                    this.isClicked = false;
                    this.framesChecked = 0;
                }
            }
        }
    }

    /// <summary>
    /// Setups the button.
    /// </summary>
    /// <param name="pos">Position.</param>
    /// <param name="levelNum">Level number.</param>
    public void setupButton(Vector3 pos, int levelNum)
    {
        this.levelNumber = levelNum;
        this.position = pos;
        this.initialize();
    }

    /// <summary>
    /// Initializes the level button.
    /// </summary>
    private void initialize()
    {
        this.levelText = this.levelLabel.GetComponent<TextMesh>();
        this.levelText.text = this.levelNumber.ToString();
        // Text shrinks as the digit count grows: 1 digit 0.038, 2 digits 0.035, 3 or more 0.03.
        if (this.levelNumber >= 100)
        {
            this.levelText.characterSize = 0.03f;
        }
        else if (this.levelNumber < 10)
        {
            this.levelText.characterSize = 0.038f;
        }
        else
        {
            this.levelText.characterSize = 0.035f;
        }
        this.gameObject.transform.position = this.position;
        this.setRatingDisplay();
    }

    /// <summary>
    /// Sets the rating display.
    /// </summary>
    private void setRatingDisplay()
    {
        if (GameScores.currentLevelScores.ContainsKey("Level " + this.levelNumber))
        {
            // Score cast to int; each threshold from 1 to 3 lights one more icon.
            int scoreValue = (int)GameScores.currentLevelScores["Level " + this.levelNumber];
            if (scoreValue >= 1)
            {
                this.ratingIcon1.SendMessage("setOn");
            }
            if (scoreValue >= 2)
            {
                this.ratingIcon2.SendMessage("setOn");
            }
            if (scoreValue >= 3)
            {
                this.ratingIcon3.SendMessage("setOn");
            }
        }
    }

    /// <summary>
    /// Called when the mouse is released over the button.
    /// </summary>
    void OnMouseUp()
    {
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        // Names are compared, not objects, so two buttons sharing a name both accept each other's
        // clicks.
        if (hit.collider != null && hit.collider.gameObject.name.Equals(this.gameObject.name))
        {
            this.isClicked = true;
        }
    }

    /// <summary>
    /// Called when the mouse is pressed down over the button.
    /// </summary>
    void OnMouseDown()
    {
    }

    /// <summary>
    /// Sets the opacity of the level button.
    /// </summary>
    /// <param name="opacity">The opacity to set.</param>
    private void setOpacity(float opacity)
    {
        // Renderers are looked up here, since setOpacity runs from the creator before this
        // button's Start.
        this.spriteRenderers = new List<SpriteRenderer>();
        this.spriteRenderers.Add(this.ratingIcon1.GetComponent<SpriteRenderer>());
        this.spriteRenderers.Add(this.ratingIcon2.GetComponent<SpriteRenderer>());
        this.spriteRenderers.Add(this.ratingIcon3.GetComponent<SpriteRenderer>());
        this.spriteRenderers.Add(this.gameObject.GetComponent<SpriteRenderer>());
        this.levelText = this.levelLabel.GetComponent<TextMesh>();

        foreach (SpriteRenderer renderer in this.spriteRenderers)
        {
            // Only alpha changes; the tint stays.
            renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, opacity);
        }
        this.levelText.color = new Color(this.levelText.color.r, this.levelText.color.g, this.levelText.color.b, opacity);
    }
}
