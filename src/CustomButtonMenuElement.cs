/*
 * Menu button that, on Start, takes its child label's text when no message is set, and on Activate
 * sends that message and its emote to the owning menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CustomButtonMenuElement : MonoBehaviour
{
  public string MessageText;
  public CustomButtonMenu CustomButtonMenu;
  public Emote Emote = Emote.none;
  
  private TextMeshProUGUI TextMesh;

  private void Start()
  {
    TextMesh = GetComponentInChildren<TextMeshProUGUI>();
    if (MessageText == "") MessageText = TextMesh.text;
    
  }

  void Update()
  {

  }
  
  public void Activate()
  {
    this.CustomButtonMenu.UpdateButton(this.MessageText, this.Emote);
  }
  
}
