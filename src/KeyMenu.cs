/*
 * Drives the main menu from the keyboard. Arrow, Return and Enter presses become submit events on
 * the menu's UI buttons, and a set of visor images is moved to mark the current choice. Each
 * frame, Update copies the main menu index from the OnClick component, then runs a chain of key
 * checks over integer state fields for the level list, options list, two-column control list and
 * quit prompt. The order of these checks decides whether one press only enters a submenu or also
 * acts inside it. While keyControlIsActive holds a control index, Update does nothing; OnGUI
 * instead waits for a key to store through GameInputManager, and a short coroutine then hands
 * control back to Update.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KeyMenu : MonoBehaviour
{
    /// <summary>
    /// One event object is built with whatever EventSystem is current when the component is
    /// created, and it is reused for every submit sent below.
    /// </summary>
    PointerEventData clickButton = new PointerEventData(EventSystem.current);

    /// <summary>
    /// -1 means no key is being rebound; any other value is the controlButtons index that OnGUI
    /// assigns the next pressed key to.
    /// </summary>
    public int keyControlIsActive = -1;

    private Event KeyEvent;

    public GameObject levelmanager;

    /// <summary>
    /// menuStatus is the main item 0–4. levelStatus 1–5 and optionsStatus 1–4 are the highlighted
    /// row, with 0 meaning that list is closed. controlStatus 1–10 picks
    /// controlButtons[controlStatus - 1], 0 means closed, and -4 is a transit value set by
    /// OptionChange. quitStatus 1 is yes and 2 is no.
    /// </summary>
    public int menuStatus = 0, levelStatus = 0, optionsStatus = 0, controlStatus = 0, quitStatus;

    public Button buttonGameStart, buttonOptions, buttonHighscores, buttonCredits, buttonQuit, button1, button2, button3, button4, button5, yesButton, noButton;

    /// <summary>
    /// Visors 1 to 5 mark rows of the level and option lists; 6 and 7 mark yes and no on the quit
    /// prompt.
    /// </summary>
    public RawImage anvisierung1, anvisierung2, anvisierung3, anvisierung4, anvisierung5, anvisierung6, anvisierung7;

    private void Start()
    {
        // A level left while paused keeps time stopped; the menu's coroutine and music need it.
        Time.timeScale = 1;
        }

        void Update()
    {
        // All per-frame handling sits inside this check, so nothing below runs while a key is
        // being rebound.
        if (keyControlIsActive == -1)
        {
            
            // This overwrites the local value every frame, so any change the arrow keys make to
            // menuStatus below lasts only if OnClick reports the same value next frame.
            menuStatus = GetComponent<OnClick>().menustatus;
        
        // Handled before the OptionChange check, which requires controlStatus 0, so Enter inside
        // the control list submits a control button and never the options entry.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("enter"))
        {
            if (controlStatus > 0)
            {
                ControlChange();
            }
           
        }

        // These checks run before the lists are opened at the end of Update, so the press that
        // opens a list, while levelStatus is still 0, does not also start a level.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("enter") || Input.GetKeyDown("right"))
        {
            if (levelStatus > 0)
            {
                StartLevel();
            }

            // Choosing option 4 sets controlStatus to -4. If Right made the choice, the Right
            // handler further down turns -4 into 1 in this same frame and highlights the first
            // control.
            if (optionsStatus > 0 && controlStatus == 0)
            {
                OptionChange();
            }
        }

        // quitStatus only becomes 1 after this check, so the Enter that opens the prompt does not
        // also confirm it.
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("enter"))
        {
            if (quitStatus > 0)
            {
                QuitConfirmation();
            }
            
        }

        // Placed before the code that sets quitStatus from 0 to 1, so one Right press moves one
        // step only: first 0 to 1 (yes), then 1 to 2 (no).
        if(Input.GetKeyDown("right") && quitStatus == 1)
        {
            quitStatus = 2;
        }


        // Sorgt dafür, dass Visier unten/rechts verschwindet, wenn man vom Menü aus in eine 2. Ebene kommt
        //  ------------------------
        if (levelStatus> 0 && menuStatus > 0)
        { AllAnviDisabled(); levelStatus = 0; }
        if (optionsStatus > 0 && menuStatus != 1)
        { AllAnviDisabled(); optionsStatus = 0; }
        if (quitStatus > 0 && menuStatus != 4)
        { AllAnviDisabled(); quitStatus = 0; }
        //  ------------------------


        // Sorgt dafür, dass Visier unten/rechts wieder erscheint, wenn man in Hauptmenü zurückkehrt
        //  ------------------------
        if (levelStatus == 0 && menuStatus == 0)
        { AllAnviDisabled(); }
        if (optionsStatus == 0 && menuStatus == 1)
        { AllAnviDisabled(); }
        if (quitStatus == 0 && menuStatus == 4)
        { AllAnviDisabled(); }
        //  ------------------------



        // Level 1 unten Visier, Optionen 1 unten Visier
        if ((levelStatus == 1 && menuStatus == 0) || (optionsStatus == 1 && menuStatus == 1))
        {
            // Each branch lights the visor for its row and turns off only the neighbours one step
            // away, including wrap-around. For example, row 1 also clears visor 5 (level wrap) and
            // visor 4 (option wrap).
            anvisierung3.enabled = false; anvisierung2.enabled = false; anvisierung1.enabled = true; anvisierung4.enabled = false; anvisierung5.enabled = false;
        }
        // Mitte Visier
        else if ((levelStatus == 2 && menuStatus == 0) || ((optionsStatus == 2 && menuStatus == 1)))
        {
            anvisierung3.enabled = false; anvisierung2.enabled = true; anvisierung1.enabled = false;
        }
            // Mitte Visier
            else if ((levelStatus == 3 && menuStatus == 0) || ((optionsStatus == 3 && menuStatus == 1)))
        {
            anvisierung4.enabled = false; anvisierung3.enabled = true; anvisierung2.enabled = false; anvisierung1.enabled = false;
        }
            // Mitte Visier
            else if ((levelStatus == 4 && menuStatus == 0) || ((optionsStatus == 4 && menuStatus == 1)))
        {
            anvisierung5.enabled = false;
            // While the control list is open, visor 4 stays hidden so only the control button's
            // own marker shows.
            if(controlStatus == 0)
                {
                anvisierung4.enabled = true;
            }
            else
                {
                    anvisierung4.enabled = false;
                }
            anvisierung3.enabled = false; anvisierung2.enabled = false; anvisierung1.enabled = false;
        }
        // Oben Visier
        else if ((levelStatus == 5 && menuStatus == 0))
        {
            // Only the level list reaches row 5; it clears visor 1 because Up from row 1 wraps
            // here.
            anvisierung1.enabled = false; anvisierung5.enabled = true; anvisierung4.enabled = false;
        }

        // YES Visier
        else if ((quitStatus == 1 && menuStatus == 4))
        {
            anvisierung6.enabled = true;
            anvisierung7.enabled = false;
        }
        // NO Visier
        else if ((quitStatus == 2 && menuStatus == 4))
        {
            anvisierung7.enabled = true;
            anvisierung6.enabled = false;
        }

        //  ------------------------


        if (Input.GetKeyDown("up"))
        {
            // Up moves within whichever list is open and wraps at its ends: level 1 goes to 5,
            // control 1 to 10, option 1 to 4. With no list open it moves the main item, with 0
            // wrapping to 4.
            if (menuStatus == 0 && levelStatus > 0)
            {
                if (levelStatus == 1)
                    { levelStatus = 5; }
                else
                    { levelStatus -= 1; }
            }
            else if (menuStatus == 1 && controlStatus > 0)
            {
                // currentControlAnvi takes the array index, so controlStatus 10 highlights
                // controlButtons[9].
                if (controlStatus == 1 )
                    { controlStatus = 10; currentControlAnvi(controlStatus - 1); }
                else
                    { controlStatus -= 1; currentControlAnvi(controlStatus - 1); }
            }
                else if (menuStatus == 1 && optionsStatus > 0)
            {
                if (optionsStatus == 1)
                    { optionsStatus = 4; }
                else
                    { optionsStatus -= 1; }
            }
            else if (menuStatus == 0)
                { menuStatus = 4; }
                else { menuStatus -= 1; }

            // The main menu button is re-submitted only outside the control list, so moving
            // between controls leaves the main menu selection alone.
            if (controlStatus == 0)
            {
                ImageChange();
            }
        }


        if (Input.GetKeyDown("down"))
        {
            if (menuStatus == 0 && levelStatus > 0)
            {
                if(levelStatus == 5)
                    { levelStatus = 1; }
                else
                    { levelStatus += 1; }
            } else
                if (menuStatus == 1 && controlStatus > 0)
            {
                if (controlStatus == 10)
                    { controlStatus = 1; currentControlAnvi(controlStatus - 1); }
                else
                    { controlStatus += 1; currentControlAnvi(controlStatus - 1); }
            }
            else if (menuStatus == 1 && optionsStatus > 0)
            {
                if (optionsStatus == 4)
                    { optionsStatus = 1; }
                else
                    { optionsStatus += 1; }
            }
            else if (menuStatus == 4)
                { menuStatus = 0; }
                else { menuStatus += 1; }

            if (controlStatus == 0)
            {
                ImageChange();
            }
        }

        if (Input.GetKeyDown("left"))
            {
                if (menuStatus == 0)
                    { levelStatus = 0; }

                if (menuStatus == 1)
                {
                    if(controlStatus == 0)
                    { optionsStatus = 0; }

                    // Left from the right column moves to its partner on the left, so 7 becomes 2.
                    // From the left column it closes the list: 1 to 4 and -4 become 0, and 5
                    // becomes 0 through the subtraction. With 0 the highlight call gets -1 and
                    // does nothing.
                    if (controlStatus < 5)
                        { controlStatus = 0; currentControlAnvi(controlStatus - 1); }
                    else
                        { controlStatus -= 5; currentControlAnvi(controlStatus - 1); }
                }
            
                    // On the quit prompt, Left steps back from no to yes, and from yes closes the
                    // prompt.
                    if (menuStatus == 4 && quitStatus == 2)
                        { quitStatus = 1; }
                        else if (quitStatus == 1)
                        { quitStatus = 0; }


                if (controlStatus == 0)
                {
                    ImageChange();
                }
            }

        if (Input.GetKeyDown("right"))
        {
            // Controls form two columns of five, so Right adds 5 and 3 becomes 8. From -4 it gives
            // 1, entering the list at its first control. The right column has no further move.
            if ((controlStatus > 0 && controlStatus < 6) || controlStatus == -4)
            {
                controlStatus += 5; 
                currentControlAnvi(controlStatus - 1);
            }
        }


            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("enter") || Input.GetKeyDown("right"))
        {
            
            // With no list open, Enter or Right opens the current main item's list at its first
            // row; for the quit item it opens the prompt on yes.
            if((levelStatus == 0 && optionsStatus == 0 && quitStatus == 0))
            { 
            if (menuStatus == 0)
            { levelStatus = 1; anvisierung1.enabled = true; }

            if (menuStatus == 1)
            { optionsStatus = 1; anvisierung1.enabled = true; }

                if (Input.GetKeyDown("right") && menuStatus == 4 && quitStatus == 0)
                { quitStatus = 1; }

                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown("enter"))
                { if (menuStatus == 4 && quitStatus == 0) { quitStatus = 1; } }
                ImageChange();
            }
        }
        }
    }

    /// <summary>
    /// Submits the main menu button matching menuStatus; values outside 0–4 submit nothing.
    /// </summary>
    private void ImageChange()
    {
        if (menuStatus == 0)
        {
            ExecuteEvents.Execute(buttonGameStart.gameObject, clickButton, ExecuteEvents.submitHandler);
        }

        else if (menuStatus == 1)
        {
            ExecuteEvents.Execute(buttonOptions.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (menuStatus == 2)
        {
            ExecuteEvents.Execute(buttonHighscores.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (menuStatus == 3)
        {
            ExecuteEvents.Execute(buttonCredits.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (menuStatus == 4)
        {
            ExecuteEvents.Execute(buttonQuit.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
    }

    /// <summary>
    /// Submits the level button for rows 1–5; levelStatus 0 submits nothing.
    /// </summary>
    private void StartLevel()
    {
        if(levelStatus == 1)
        {
            ExecuteEvents.Execute(button1.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (levelStatus == 2)
        {
            ExecuteEvents.Execute(button2.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (levelStatus == 3)
        {
            ExecuteEvents.Execute(button3.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (levelStatus == 4)
        {
            ExecuteEvents.Execute(button4.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (levelStatus == 5)
        {
            ExecuteEvents.Execute(button5.gameObject, clickButton, ExecuteEvents.submitHandler);
        }


    }

    private void OptionChange()
    {
        // Uses the same button1–button4 fields as StartLevel.
        if(optionsStatus == 1) {
            ExecuteEvents.Execute(button1.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (optionsStatus == 2)
        {
            ExecuteEvents.Execute(button2.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (optionsStatus == 3)
        {
            ExecuteEvents.Execute(button3.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (optionsStatus == 4)
        {
            ExecuteEvents.Execute(button4.gameObject, clickButton, ExecuteEvents.submitHandler);
            // Marks that the control list is about to be entered. The visors are hidden because
            // each control button shows its own marker.
            controlStatus = -4;
            AllAnviDisabled();
        }
    }
    private void ControlChange()
    {
        // controlStatus is 1-based, so a value of 3 submits controlButtons[2].
        ExecuteEvents.Execute(GetComponent<OnClick>().controlButtons[controlStatus - 1], clickButton, ExecuteEvents.submitHandler);
    }
    private void QuitConfirmation()
    {
        // quitStatus 0 submits nothing.
        if (quitStatus == 1)
        {
            ExecuteEvents.Execute(yesButton.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
        else if (quitStatus == 2)
        {
            ExecuteEvents.Execute(noButton.gameObject, clickButton, ExecuteEvents.submitHandler);
        }
    }

    private void AllAnviDisabled()
    {
            anvisierung1.enabled = false; anvisierung2.enabled = false; anvisierung3.enabled = false; anvisierung4.enabled = false; anvisierung5.enabled = false; anvisierung6.enabled = false; 
            anvisierung7.enabled = false;
    }

    private void currentControlAnvi(int index)

    {
        // i == controlStatus -1

        if (index > -1)
        {
            // Index -1 comes from controlStatus 0 and changes nothing. Otherwise child 1 of each
            // control button acts as its highlight marker: all markers are turned off and only the
            // chosen one is turned on.
            AllAnviDisabled();

            foreach (GameObject button in GetComponent<OnClick>().controlButtons)
            {
                button.transform.GetChild(1).gameObject.SetActive(false);

            }

            GetComponent<OnClick>().controlButtons[index].transform.GetChild(1).gameObject.SetActive(true);

        }
    }

    void OnGUI()
    {

        // OnGUI can run several times a frame for layout and repaint; only key events in a frame
        // where a key went down are used.
        if (keyControlIsActive != -1)
        {
            KeyEvent = Event.current;

            if (Input.anyKeyDown && KeyEvent.isKey)
            {
                // Key events that carry only a typed character report KeyCode.None and are
                // skipped, so the binding gets the physical key.
                if (KeyEvent.keyCode.ToString() != "None")
                {
                    // After the binding is stored, the button's label (child 0) shows the new key,
                    // its marker (child 1) is hidden and its text zoom is stopped.
                    GameInputManager.SetKeyMap(keyControlIsActive, KeyEvent.keyCode);

                    {
                        GetComponent<OnClick>().controlButtons[keyControlIsActive].transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = GameInputManager.GetKeyAsString(keyControlIsActive);
                        GetComponent<OnClick>().controlButtons[keyControlIsActive].transform.GetChild(1).gameObject.SetActive(false) ;
                        GetComponent<OnClick>().controlButtons[keyControlIsActive].transform.GetChild(0).GetComponent<ZoomingText>().isActive = false;
                        // keyControlIsActive stays set until the coroutine clears it, so Update
                        // remains idle for another 0.1 s.
                        StartCoroutine(Wait(0.1f));
                    }
                }

            }
        }
    }

    IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Returning to -1 re-enables Update's menu handling and stops OnGUI from capturing keys.
        keyControlIsActive = -1;

    }
}
