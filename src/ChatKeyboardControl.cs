/*
 * Exposes Inspector-assigned references to a chat wheel panel and seven chat emote buttons;
 * nothing in this class reads them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatKeyboardControl : MonoBehaviour
{
    public Panel ChatWheel = default;

    /// <summary>
    /// The seven slots are separate fields rather than an array, so each must be wired individually
    /// in the Inspector.
    /// </summary>
    public ChatEmoteButton Slot1 = default;
    public ChatEmoteButton Slot2 = default;
    public ChatEmoteButton Slot3 = default;
    public ChatEmoteButton Slot4 = default;
    public ChatEmoteButton Slot5 = default;
    public ChatEmoteButton Slot6 = default;
    public ChatEmoteButton Slot7 = default;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
