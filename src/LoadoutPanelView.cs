/*
 * Panel for editing one gadget loadout. Initialize builds a toggle button per slot and a stat bar
 * per stat the gadget caps. It keeps the incoming slot list as a working list that SetPart edits,
 * while the loaded data holds separate copies. Toggling a slot button opens or hides the part
 * selector, and each part change refills the stat bars. On leaving, the panel compares the working
 * part ids with the saved record and, if they differ, asks whether to save before restoring
 * lighting and going back or exiting.
 */
using System.Collections.Generic;
using System.Linq;
using _u;
using TinkeringUI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class LoadoutPanelView : Panel
{
 [SerializeField]
 private TextMeshProUGUI loadoutName = null;
 public LoadoutData loadoutData;

 public GameObject SlotSelectorButtonPrefab;
 public Transform ButtonParent;
 public LoadoutPartSelectorArea PartSelectorArea;
 public ExtensionsToggleGroup ButtonToggleGroup;
 
 public GameObject LoadoutStatBarPrefab;
 public Transform LoadoutStatBarParent;
 /// <summary>
 /// One bar object per entry in StatTypes, in the same order; Initialize rebuilds it and ClearBars
 /// destroys it.
 /// </summary>
 private List<GameObject> StatBars;

 private float FillTime = 0.5f;
 private List<LoadoutSlotSelectorButton> slotButtons = new List<LoadoutSlotSelectorButton>();
 private List<GadgetData.StatType> StatTypes;
 
 /// <summary>
 /// Working slots edited by SetPart; their order matches loadoutData.Slots, which SaveLoadout
 /// relies on when copying by index.
 /// </summary>
 public List<TinkeringUI.Slot> tempLoadoutSlotList;
 private string tempLoadoutName;
 
#region Accessing Child Objects
 public LoadoutSlotSelectorButton GetSlotButtonByIndex(int index)
 {
  // Out-of-range indices snap to the ends, so with four buttons index 9 returns the last button
  // and -2 the first.
  index = Mathf.Clamp(index, 0, slotButtons.Count - 1);
  return slotButtons[index];
 }

 public LoadoutPartSelectorElement GetPartSelectorElementByIndex(int index)
 {
  return PartSelectorArea.GetPartSelectorElementByIndex(index);
 }
#endregion

 private void Start()
 {
  ButtonToggleGroup.onToggleGroupChanged.AddListener(EvaluateTogglePress);
  // Each time the panel turns on, the upgrade badges are refreshed.
  turnOnActions.AddListener(() => Refresh());
 }

 public void UpdateBars()
 {
  for (int i = 0; i < StatBars.Count; i++)
  {
   var loadoutStatBar = StatBars[i].GetComponent<LoadoutStatBar>();
   float value = GetStatValue(loadoutStatBar.StatType);
   float max = loadoutData.Gadget.StatMaximums[loadoutStatBar.StatType];
   // The fill is the summed stat of all working parts divided by the gadget's cap: parts giving
   // 10, 20 and 0 against a cap of 60 fill the bar to 0.5 over 0.3 seconds.
   loadoutStatBar.MeterFill.Fill(value / max, 0.3f);
  }
 }

 private void ClearBars()
 {
  if(StatBars != null)
   for (int i = StatBars.Count-1; i >= 0; i--)
   {
    Destroy(StatBars[i]);
   }

  StatBars = new List<GameObject>();
 }

 private int GetStatValue(GadgetData.StatType stat)
 {
  int sum = 0;
  
  for (int i = 0; i < tempLoadoutSlotList.Count; i++)
  {
   sum += tempLoadoutSlotList[i].Part.GetStatAtCurrentLevel(stat).Value;
  }

  return sum;
 }


 public void SaveLoadout()
 {
  // Part ids go out in slot order, the same order LoadoutChange compares against the record's
  // parts.
  int[] loadoutParts = new int[tempLoadoutSlotList.Count];
  for (int i = 0; i < tempLoadoutSlotList.Count; i++)
  {
   loadoutParts[i] = tempLoadoutSlotList[i].Part.Record.id;
   // Only here do the loaded data's slots receive the edited parts.
   loadoutData.Slots[i].Part = tempLoadoutSlotList[i].Part;
  }
  
  // The record's id and gadget go with the kept name; the tinkering controller handles success,
  // and no failure callback is given.
  Server.instance.PostUpdateLoadout(loadoutData.Record.id,loadoutData.Record.gadget, tempLoadoutName, loadoutParts, new LoadoutMetadata(),
   TinkeringController.instance.LoadoutResponseSuccess,null);
 }
 
 
 private void SetLoadoutName(Loadout.GadgetType type)
 {
  switch (type)
  {
   case Loadout.GadgetType.zapGun:
    loadoutName.SetText("Custom Toast-a-Lyzer");
    break;
   case Loadout.GadgetType.rocketLauncher:
    loadoutName.SetText("Custom Rocket Launcher");
    break;
   case Loadout.GadgetType.potatoGun:
    loadoutName.SetText("Custom Potato Gun");
    break;
   case Loadout.GadgetType.melee:
    loadoutName.SetText("Custom Mallet");
    break;
   default:
    loadoutName.SetText("Custom Loadout");
    break;
  }
 }
 
 
 public void Initialize(LoadoutData loadoutData)
 {
  // Old toggles and buttons are removed first, so calling this again doesn't stack buttons from
  // the previous loadout.
  ButtonToggleGroup.ClearToggles();
  ClearElements();

  this.loadoutData = loadoutData;
  
  // there should be an equal amount of Slots to SlotSelectorButtons
  for (int i = 0; i < loadoutData.Slots.Count; i++)
  {
   GameObject buttonObj = Instantiate(SlotSelectorButtonPrefab.gameObject, ButtonParent, false);
   LoadoutSlotSelectorButton button = buttonObj.GetComponent<LoadoutSlotSelectorButton>();
   button.Initialize(loadoutData.Slots[i], this);
   slotButtons.Add(button);
   // Each button is both assigned to and registered with the group, so selecting it raises
   // onToggleGroupChanged and thus EvaluateTogglePress.
   buttonObj.GetComponent<ExtensionsToggle>().group = ButtonToggleGroup;
   ButtonToggleGroup.RegisterToggle(buttonObj.GetComponent<ExtensionsToggle>());
  }

  tempLoadoutName = loadoutData.Name;
  // The slot buttons and SetPart work on these slots; the loaded data keeps copies of them, so
  // only SaveLoadout changes its parts.
  tempLoadoutSlotList = loadoutData.Slots;
  loadoutData.Slots = tempLoadoutSlotList.Select(s => new TinkeringUI.Slot { Data = s.Data, Part = s.Part }).ToList();
  SetLoadoutName(loadoutData.Gadget.Data.gadgetType);


  ClearBars();
  // One bar per stat the gadget caps; the key order of the maximums sets the bar order.
  StatTypes = loadoutData.Gadget.StatMaximums.Keys.ToList();
  StatBars = new List<GameObject>();
  for (int i = 0; i < StatTypes.Count; i++)
  {
   GameObject statBar = Instantiate(LoadoutStatBarPrefab, LoadoutStatBarParent, false);
   StatBars.Add(statBar);
   statBar.GetComponent<LoadoutStatBar>().Initialize(TinkeringController.instance.GetStatIcon(StatTypes[i]), StatTypes[i]);
  }
  UpdateBars();
  // The part selector starts hidden until a slot button is toggled on.
  HidePartsArea();
 }



 public void SetPart(PartData part)
 {
  for (int i = 0; i < tempLoadoutSlotList.Count; i++)
  {
   // A part belongs to the slot whose record id equals the part's slot field; if none matches,
   // only the bars refresh.
   if (tempLoadoutSlotList[i].Data.Record.id == part.Record.slot)
   {
    tempLoadoutSlotList[i].Part = part;
    int slotID = tempLoadoutSlotList[i].Data.GetNativeSlotId();
    var _controller = TinkeringPaperdollController.instance;
    if (_controller != null)
    {
     _controller.SetGadgetPart(slotID, part);
    }
   }
  }
  UpdateBars();
 }

 
 protected override void OnFadeIn()
 {
  PartSelectorArea.UpdateUpgradeButtonText();
 }

 public void OpenPartSelectorArea(Slot slot)
 {
  PartSelectorArea.Initialize(slot);
 }

 public void EvaluateTogglePress(bool isOn)
 {
  if (isOn)
  {
   // The group's selected toggle is the pressed button, and its slot decides which parts are
   // listed.
   PartSelectorArea.Initialize(ButtonToggleGroup.SelectedToggle.GetComponent<LoadoutSlotSelectorButton>().Slot);
  }
  else
  {
   PartSelectorArea.TurnOff();
  }
 }

 public void HidePartsArea()
 {
  PartSelectorArea.TurnOff();
 }

 public bool LoadoutChange()
 {
  var partsIDs = new int[tempLoadoutSlotList.Count];
  for (int i = 0; i < tempLoadoutSlotList.Count; i++)
  {
   partsIDs[i] = tempLoadoutSlotList[i].Part.Record.id;
  }

  // Order matters: the same ids in a different slot order count as a change.
  return !partsIDs.SequenceEqual(loadoutData.Record.parts);
 }
 
 public override void OnLeave(bool exit)
 {
  // Yes saves and then leaves, No leaves without saving; both pass the same exit flag on.
  if (LoadoutChange()) 
   DialogBox.instance.Open("Save changes to your Loadout before exiting?", DelegateUtils.CurryZero<bool>(OnAccept)(exit), "Yes", DelegateUtils.CurryZero<bool>(OnReject)(exit), "No", true, null);
  else OnReject(exit);
 }
 
 
 // This method refreshes upgrade notification icons for the view
 public void Refresh()
 {
  for (int i = 0; i < slotButtons.Count; i++)
  {
   slotButtons[i].RefreshNotification();
  }

  PartSelectorArea.Refresh();
 }
 
 void ClearElements()
 {
  if (slotButtons != null)
  {
   for (int i = slotButtons.Count - 1; i >=0 ; i--)
   {
    Destroy(slotButtons[i].gameObject);
   }
  }

  slotButtons.Clear();
 }
 
 void OnAccept(bool exit)
 {
  SaveLoadout();
  ResetLighting();
  if (exit)
  {
   // When exit is true the panel fades out of tinkering entirely; when false it steps back one
   // view.
   StartCoroutine(TinkeringView.FadeToExit());
  }
  else
  {
   StartCoroutine(TinkeringController.instance.TinkeringView.GoBack());
  }
 }
		
 void OnReject(bool exit)
 {
  ResetLighting();
  if (exit)
  {
   StartCoroutine(TinkeringView.FadeToExit());
  }
  else
  {
   StartCoroutine(TinkeringController.instance.TinkeringView.GoBack());
  }
	
 }

 public void ResetLighting()
 {
  LightManager.instance.RestoreColor();
 }
}
