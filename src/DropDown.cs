/*
 * Draws a five-entry mode picker at the top right of the screen and applies the chosen mode to the
 * level editor. OnGUI calls List on every GUI event, passing the open state and the label of the
 * selected entry. List toggles that state on header clicks and draws the list while it is open. A
 * new pick closes the list, stores the mode and turns masking off for mode 0 or on otherwise.
 */
using UnityEngine;

public class DropDown : MonoBehaviour {

    /// <summary>
    /// Open state of the list, flipped by clicks on the header and by picking a new mode.
    /// </summary>
    private bool showList;
    public static int defaultModeNumber = 0;

    private int listEntry = 2;
    private int dropdownListHash;
    private int controlID;

    public GUIStyle generalListStyle = new GUIStyle();

    private GUIContent[] modeEntries = new GUIContent[5];

    /// <summary>
    /// Index highlighted in the grid; static, so it is shared by all instances, and OnGUI also uses
    /// it to choose the header label.
    /// </summary>
    public static int listEntrySelected = 0;


    void Awake()
    {
        dropdownListHash = "DropdownList".GetHashCode();

        this.modeEntries[0] = new GUIContent("1. Normal Mode");
        this.modeEntries[1] = new GUIContent("2. Zombie Ship Mode");
        this.modeEntries[2] = new GUIContent("3. Top Bottom Mode");
        this.modeEntries[3] = new GUIContent("4. Save The Angel Mode");
        this.modeEntries[4] = new GUIContent("5. Balloon & Parachute Mode");

        this.generalListStyle.padding.left = 4;
        this.generalListStyle.padding.right = 4;
        this.generalListStyle.padding.top = 4;
        this.generalListStyle.padding.bottom = 4;
    }

    void List(Rect position, bool expandList, int listEntry, GUIContent defaultListEntry, GUIContent[] listToUse, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle)
    {
        this.controlID = GUIUtility.GetControlID(this.dropdownListHash, FocusType.Passive);

        if (Event.current.GetTypeForControl(this.controlID) == EventType.MouseDown
            && position.Contains(Event.current.mousePosition))
        {
            GUIUtility.hotControl = this.controlID;
            showList = !showList;
        }

        if (Event.current.GetTypeForControl(this.controlID) == EventType.MouseDown
            && !position.Contains(Event.current.mousePosition))
        {
            GUIUtility.hotControl = controlID;
        }

        GUI.Label(position, defaultListEntry, buttonStyle);

        LevelEditor.expandList = expandList;

        if (expandList)
        {
            // Places the list 20 pixels under the header, with one row per entry, each as tall as
            // the first entry measured in listStyle.
            Rect listRect = new Rect(position.x, position.y + 20,
                                        position.width, listStyle.CalcHeight(listToUse[0], 1) * listToUse.Length);

            GUI.Box(listRect, string.Empty, boxStyle);
            listEntrySelected = GUI.SelectionGrid(listRect,listEntrySelected, listToUse, 1, listStyle);

            listEntry = listEntrySelected;

            // Only a pick that differs from the stored mode, with the pointer outside the header,
            // closes the list and applies the mode; choosing the current mode again leaves it
            // open.
            if (listEntrySelected != defaultModeNumber && !position.Contains(Event.current.mousePosition))
            {
                GUIUtility.hotControl = controlID;
                showList = !showList;

                defaultModeNumber = listEntrySelected;

                if (defaultModeNumber == 0) //Normal Mode
                {
                    Camera.main.GetComponent<LevelEditor>().DisableMasking();
                }
                else
                {
                    Camera.main.GetComponent<LevelEditor>().EnableMasking();
                }
            }

        }

    }

    void OnGUI()
    {
        List(new Rect(Screen.width - 220, 5, 200, 20),
            showList, listEntry, this.modeEntries[DropDown.listEntrySelected],
            this.modeEntries, "Button", "Box", this.generalListStyle);
    }
}
