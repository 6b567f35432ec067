/*
 * Plays a reveal animation on each reel whose middle visible symbol differs from the spin's
 * mystery reveal result. Process runs as a coroutine: after a short pause it spins a temporary
 * reel over the real one, waits for it to stop on the revealed symbol, then writes that symbol
 * into the real reel. Reels are handled one at a time. The operation cannot be skipped and
 * completes itself, at once when no spin is given.
 */
using System.Collections.Generic;
using System.Linq;
using Engine;
using UnityEngine;

public class ShowMysteryReveal : MachineViewOperation
{
	public ShowMysteryReveal(SimpleMachineView view, Spin lastSpin)
		: base(view)
	{
		this.Skippable = false;
		this.SkipBlock = true;
		this.AutoComplete = true;
		this.LastSpin = lastSpin;
	}
	
	private Spin LastSpin { get; set; }

	protected override System.Collections.IEnumerator Process()
	{
		if (this.LastSpin == null)
		{
			this.Complete();
		}
		else
		{
			var config = this.Config as SingleLineSlotConfig;

			var finalPositions = this.LastSpin.Result.FinalPositions;
			var actualResults  = this.LastSpin.Result.MysteryReveal.ActualResults;

			var middleIndex = config.VisibleSymbolsPerReel / 2;

			yield return new WaitForSeconds(0.5f);
			for (int i = 0; i < config.ReelCount; i++)
			{
				// Finds the strip index of the middle row, wrapping around the strip; e.g.
				// position 10, middleIndex 1 and a strip of 11 give index 0.
				int newMiddleIndex = (finalPositions[i] + middleIndex) % config.Layout[i].Count;
				var previousSymbolInMiddle = config.Layout[i][newMiddleIndex].Symbol;

				if (previousSymbolInMiddle != actualResults[i])
				{
					// Spin temp reels
					var mysteryReelPrefab = this.View.LoadAsset<GameObject>(config.Name + "_MysteryReel");
					// If the prefab or its reel view is missing, this reel keeps its old symbol
					// and the loop moves on.
					if (mysteryReelPrefab == null)
					{
						continue;
					}

					var mysteryReelGO = Util.InstantiateOnParent(mysteryReelPrefab, this.View.Reels[i].transform);
					mysteryReelGO.transform.localPosition = Vector3.zero;

					if (!mysteryReelGO.transform.parent || !mysteryReelGO.activeInHierarchy)
					{
						continue;
					}

					var mysteryReelAudio = mysteryReelGO.GetComponent<PlayAudioOnEvent>();
					if (mysteryReelAudio != null)
					{
						mysteryReelAudio.OnEvent("Spinning");
					}

					var reelView = mysteryReelGO.GetComponentInChildren<SimpleReelView>();
					if (reelView == null)
					{
						continue;
					}

					// Only the first mystery config's substitutes make up the temporary strip, and
					// names not found in the config's symbols are dropped.
					var mysterySymbolConfig = config.MysterySymbolConfigs[0];

					var layout = new List<WeightedSymbol>();

					foreach (var name in mysterySymbolConfig.Substitutes)
					{
						var symbol = config.Symbols.FirstOrDefault(s => s.Name == name);

						if (symbol == null)
							continue;

						layout.Add(new WeightedSymbol() { Symbol = symbol });
					}

					var reel = this.View.Reels[i];

					// Hides the real symbols so only the temporary reel shows while it spins.
					reel.SymbolHolder.gameObject.SetActive(false);

					reelView.SymbolArtSet = reel.SymbolArtSet;

					reelView.Init(layout, 3, i, config, this.View.SymbolSortOrderOverride);
					reelView.SetPosition(Random.Range(0, layout.Count - 1));
					reelView.transform.localPosition = Vector3.zero;
					
					SimpleSound simpleSound;
					if (this.View.Root.AudioReferences == null)
					{
						simpleSound = new SimpleSound(config.Name);
					}
					else
					{
						simpleSound = new SimpleSound(this.View.Root.AudioReferences.ToLookupMap());
					}

					reelView.Spin(2.5f);
					simpleSound.Play("Mystery_Reveal");

					reelView.ScaleSpeedSmooth(0.5f, 1.5f);

					yield return new WaitForSeconds(1.5f);

					// The handler is attached after the 1.5 s wait, so it runs for the stop
					// requested below.
					reelView.OnReelStopped += b => 
					{	
						simpleSound.Play("Mystery_Stop");
						reelView.FollowCurve(this.View.ReelStopCurve);
					};

					// Targets one index before the revealed symbol, wrapping to the end; e.g.
					// substitutes A, B, C with result A give -1, then 2.
					var targetIndex = mysterySymbolConfig.Substitutes.IndexOf(actualResults[i].Name) - 1;
					if (targetIndex < 0)
						targetIndex += mysterySymbolConfig.Substitutes.Count;

					reelView.StopAt(targetIndex);
					while (reelView.IsSpinning)
						yield return null;

					if (mysteryReelAudio != null)
					{
						mysteryReelAudio.OnEvent("End");
					}
					yield return new WaitForSeconds(0.3f);

					// After the stop, drops the temporary reel, shows the real symbols again and
					// puts the revealed symbol in the middle row.
					GameObject.Destroy(mysteryReelGO);
					reel.SymbolHolder.gameObject.SetActive(true);
					reel.SetSymbolAtIndex(middleIndex, actualResults[i]);

					GameObject mysteryVFX = this.View.LoadAsset<GameObject>(config.Name + "_VFX_Win");

					if (mysteryVFX != null)
					{
						var mysteryVFXGO = Util.InstantiateOnParent(mysteryVFX, this.View.Reels[i].transform);
						mysteryVFXGO.transform.localPosition = Vector3.zero;
					}
				}
			}

			yield return new WaitForSeconds(1f);
			this.Complete();
		}
	}
}
