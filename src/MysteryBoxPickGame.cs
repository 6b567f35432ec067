/*
 * Runs a one-pick prize game. Init builds one box per prize of the parent's event, in random
 * order, and wires each box's click to Pick with that box and its prize. The first Pick credits
 * the prize, opens and labels the chosen box, greys the others and ends the game after
 * CompleteDelaySeconds. After that, m_picked turns every later click into a no-op.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Engine;
using UnityEngine;

/// <summary>
/// The machine event's bonus game: one MysteryBox per prize of the event ("MysteryBox1", ...), the prizes dealt
/// at random. Picking a box wins its prize and shows it, the others grey, and the game completes a moment later.
/// </summary>
public class MysteryBoxPickGame : BaseMachineEventBonusMachine
{
    public float CompleteDelaySeconds = 1.5f;

    private readonly List<MysteryBox> m_boxes = new List<MysteryBox>();
    private bool m_picked;

    public override void Init(MainMachineEventBonusMachine parent)
    {
        base.Init(parent);
        Parent.SetText("Pick a box", "Each box holds a prize", string.Empty);
        // Each prize gets a random key from 0 to 999 and the boxes follow those keys, so which
        // prize sits behind which box changes from game to game.
        foreach (Resource prize in Parent.Event.Prizes.OrderBy(p => Random.Range(0, 1000)))
        {
            GameObject boxObject = GenericMachineRoot.AddChild(gameObject, "MysteryBox" + (m_boxes.Count + 1));
            // Count is read before the box is added, so boxes line up along x two units apart: 0,
            // 2, 4 and so on.
            boxObject.transform.localPosition = new Vector3(m_boxes.Count * 2f, 0);
            var box = boxObject.AddComponent<MysteryBox>();
            box.Box = boxObject;
            box.Locked = GenericMachineRoot.AddChild(boxObject, "Locked").AddComponent<tk2dSprite>();
            box.Unlocked = GenericMachineRoot.AddChild(boxObject, "Unlocked").AddComponent<tk2dSprite>();
            box.Unlocked.gameObject.SetActive(false);
            box.Text = GenericMachineRoot.AddChild(boxObject, "Text").AddComponent<tk2dTextMesh>();
            box.OnClick += () => StartCoroutine(Pick(box, prize));
            m_boxes.Add(box);
        }
    }

    private IEnumerator Pick(MysteryBox picked, Resource prize)
    {
        // The flag is set before the first yield, so a second click, even in the same frame, finds
        // it and stops here.
        if (m_picked)
        {
            yield break;
        }
        m_picked = true;
        // A new Resource with the same name and count is credited, so the event's own prize object
        // is not handed on.
        AddWinning(new Resource { Name = prize.Name, Count = prize.Count });
        picked.Locked.gameObject.SetActive(false);
        picked.Unlocked.gameObject.SetActive(true);
        picked.Text.text = Util.CreditFormat(prize.Count, false, false, Util.DecimalFormat.NoDecimals);
        Parent.SetText("Pick a box", "Each box holds a prize", "You won " + picked.Text.text + " " + prize.Name);
        foreach (MysteryBox box in m_boxes.Where(b => b != picked))
        {
            box.Gray();
        }
        yield return new WaitForSeconds(CompleteDelaySeconds);
        OnComplete();
    }
}
