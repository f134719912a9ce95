using UnityEngine;

/// <summary>
/// A rating icon on a level button; it only ever turns on.
/// </summary>
public class LevelSelectRatingIcon : MonoBehaviour {

    /// <summary>
    /// The off icon sprite.
    /// </summary>
    public Sprite offIcon;

    /// <summary>
    /// The on icon sprite.
    /// </summary>
    public Sprite onIcon;

    /// <summary>
    /// The icon renderer.
    /// </summary>
    private SpriteRenderer objectRenderer;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets the icon to the on position.
    /// </summary>
    private void setOn()
    {
        // Renderer looked up here because setOn can come before Start.
        this.objectRenderer = gameObject.GetComponent<SpriteRenderer>();
        this.objectRenderer.sprite = this.onIcon;
    }
}
