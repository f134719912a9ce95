using UnityEngine;
using System.Collections;

/// <summary>
/// Lays out tier-one level buttons in pages of 5 by 5 and disables buttons whose previous level has
/// no score.
/// </summary>
public class LevelButtonCreator : MonoBehaviour {

    /// <summary>
    /// The x offset between each button.
    /// </summary>
    private float xOffset = 0.895f;

    /// <summary>
    /// The y offset between each button.
    /// </summary>
    private float yOffset = 1.15f;

    /// <summary>
    /// The amount distance between sets.
    /// </summary>
    private float setOffset = 4.6f;

    /// <summary>
    /// The number of buttons to create per set of buttons.
    /// </summary>
    private int numPerSet = 25;

    /// <summary>
    /// The number of buttons to place on each row.
    /// </summary>
    private int numPerRow = 5;

    /// <summary>
    /// The bars spawned.
    /// </summary>
    private int barsSpawned;

    /// <summary>
    /// The button collider.
    /// </summary>
    private BoxCollider2D collider;

    /// <summary>
    /// Whether or not to lock all the levels past the first one if the previous level was not passed.
    /// </summary>
    public bool lockLaterLevels = true;

    // Use this for initialization
    void Start () {
        this.spawnLevelButtons();
    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Spawns the level buttons.
    /// </summary>
    private void spawnLevelButtons()
    {
        ArrayList levelNames = LevelIndex.getTierOneLevelNames();
        float startY = this.gameObject.transform.position.y;
        float startX = this.gameObject.transform.position.x;
        for (int i = 0; i < levelNames.Count; i++)
        {
            int levelValue = i + 1;
            GameObject button = ObjectPool.instance.GetObjectForType("LevelSelectButton", false);
            // Locked when the previous level has no score entry; level 1 is always open.
            if (this.lockLaterLevels && i > 0 && !GameScores.currentLevelScores.ContainsKey("Level " + (levelValue - 1)))
            {
                this.collider = button.GetComponent<BoxCollider2D>();
                // A disabled collider stops clicks; half opacity marks the lock.
                this.collider.enabled = false;
                button.SendMessage("setOpacity", 0.5f);
            }
            else
            {
                this.collider = button.GetComponent<BoxCollider2D>();
                this.collider.enabled = true;
                button.SendMessage("setOpacity", 1f);
            }
            button.transform.parent = this.gameObject.transform;
            LevelSelectButton levelSelectButton = button.GetComponent<LevelSelectButton>();
            Vector3 position = new Vector3(startX, startY, -1.0f);
            levelSelectButton.setupButton(position, levelValue);
            startX += this.xOffset;
            if ((i + 1) % this.numPerRow == 0)
            {
                // Caps row separator bars at 4, the count inside one 5-row page; later pages get
                // none. Bars are placed at x 0, not startX.
                if (this.barsSpawned < 4)
                {
                    GameObject bar = ObjectPool.instance.GetObjectForType("StraightBar", false);
                    bar.transform.position = new Vector3(0, startY - this.yOffset / 2, -1.0f);
                    this.barsSpawned++;
                }
                startY -= this.yOffset;
                // Back to the row's first column: 5 times 0.895 = 4.475.
                startX -= this.xOffset * this.numPerRow;
            }
            if ((i + 1) % this.numPerSet == 0)
            {
                startX += this.setOffset;
                // Moves right one page and back to the top row: 25 / 5 = 5 rows times 1.15 = 5.75.
                startY += this.yOffset * (this.numPerSet / this.numPerRow);
            }
        }
    }
}
