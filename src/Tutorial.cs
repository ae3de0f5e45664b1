/*
 * Base flow for per-level tutorials. Awake schedules Begin after delay seconds, and Begin skips
 * levels whose tutorial is already recorded as done. Completed records progress, clears the static
 * Instance and cleans up the HUD tutorial panel. Subclasses override Begin to show their prompts,
 * and override the hero event hooks to count actions toward completion.
 */
using UnityEngine;
using Sakura;

public class Tutorial : CustomMonoBehaviour, ITutorial
{
    #region Fields
    /// <summary>
    /// Non-null only between a successful Begin and the following Completed.
    /// </summary>
    public static ITutorial Instance;	
    public float delay = 2;    
    #endregion

    #region Properties
    public float Delay
    {
        get {
            return delay;
        }
    }
    #endregion

    #region Runtime
    private void Awake()
    {
        // Invoke looks the method up by its name string, so Begin must keep that name for the
        // delayed start to happen.
        Invoke("Begin", delay);
    }
    #endregion

    #region Methods
    public virtual bool Begin()
    {
        int currentLevelNumber = LevelLoaderManager.Instance.levelLoaded.levelNumber;

        // if tutorial has already been completed don't do anything
        if (currentLevelNumber <= LevelManager.Instance.maxCompletedTutorialLevelNumber.LocalValue)
        {
            // Skipping still runs Completed(false), which leaves the progress record untouched but
            // still notifies a tutorial level and cleans up the HUD.
            Completed(false);

            return false;
        }

        Instance = this;

        HUD.Instance.Tutorial.Cleanup();

        return true;
    }

    public virtual void Completed(bool tutorialWasCleared = true)
    {
        // if the tutorial was cleared as opposed to simply being abandoned, update the local value 
        //	of the maximum completed tutorial level
        if (tutorialWasCleared)
        {
            int currentLevelNumber = LevelLoaderManager.Instance.levelLoaded.levelNumber;

            // Only raises the record: clearing level 2 after level 3 was recorded keeps 3.
            if (currentLevelNumber > LevelManager.Instance.maxCompletedTutorialLevelNumber.LocalValue)
            {
                LevelManager.Instance.maxCompletedTutorialLevelNumber.LocalValue = currentLevelNumber;
            }
        }

        // stop
        Instance = null;

        // Notifies the level only when it is a tutorial level; other level types skip this step.
        LevelInformationTutorial li = LevelInformation.Instance as LevelInformationTutorial;
        if (li != null)
        {
            li.TutorialCompleted();
        }

        HUD.Instance.Tutorial.Cleanup();
    }

    public void Abandon()
    {
        Completed(false);
    }
    #endregion
    #region Events
    public virtual void HeroMoved()
    {
    }

    public virtual void HeroAttacked()
    {
    }

    public virtual void HeroDodged()
    {		
    }

    public virtual void HeroAttackedCharged()
    {		
    } 
    #endregion
}
