/*
 * Runs the post-battle dialogue. Start loads the enemy list from the xml/enemies resource and
 * picks the enemy given by ApplicationModel.enemy_id. It then starts every AnimateSideways and
 * selects the farewell lines for the outcome before showing the first line and the enemy's name.
 * Each Fire1 press either completes the line OneCharAtTime is still typing or advances to the next
 * one. taunt, busyWriting and finishWriting look up the TauntText object by name on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndCutsceneController : Controller {
	public Enemy enemy;
	public GameObject name_obj;
	private int taunt_index;
	private List<string> taunts;
	
	// Use this for initialization
	void Start () {
		taunt_index = 0;
		Renderer renderer = name_obj.GetComponent<Renderer>();
		renderer.sortingLayerName = "OnBoard";
		foreach (Renderer child in name_obj.transform.GetComponentsInChildren<Renderer> ()) {
			child.sortingLayerName = "OnBoard";
		}

		TextAsset textAsset = Resources.Load("xml/enemies") as TextAsset;
		EnemyCollection enemies = EnemyCollection.DeserializeFromString(textAsset.text);
		this.enemies = enemies.enemies;
		// At this point enemy is still the value assigned on the component; getEnemy replaces it
		// on the next lines.
		Debug.Log("Loaded " + this.enemies.Count + " enemies. First enemy has " + enemy.card_ids.Count + "cards");
		int enemy_id = ApplicationModel.enemy_id;
		enemy = getEnemy(enemy_id);
		animateSideways();
		if (ApplicationModel.player_won) {
			taunts = enemy.farewells_lose;
		}else {
			taunts = enemy.farewells_win;
		}
		// With more than one line the first entry is dropped, so a three-line list plays lines two
		// and three while a single-line list keeps its only line. taunts refers to the enemy's own
		// list, so the removal changes that list itself.
		if (taunts.Count > 1) {
			taunts.RemoveAt(0);
		}
		updateEnemySprite();
		taunt(taunts[taunt_index]);
		TextMesh text = name_obj.GetComponent<TextMesh> ();
		text.text = enemy.name.Trim();
		foreach (TextMesh child in name_obj.transform.GetComponentsInChildren<TextMesh> ()) {
			child.text = enemy.name.Trim();
		}
	}

	private void animateSideways() {
		AnimateSideways[] arr = GameObject.FindObjectsOfType<AnimateSideways>();
		foreach (var asys in arr) {
			asys.animate();
		}
	}

	// Update is called once per frame
	void Update () {
		// A click while text is still typing finishes it. Otherwise the click advances. After the
		// last line it loads TutorialCutscene if the player won, else MainMenu.
		if (Input.GetButtonDown("Fire1")) {
			if (!this.busyWriting()) {
				// taunt_index stops at Count - 1, and the press after the last line triggers the
				// scene load instead.
				if (taunt_index < taunts.Count - 1) {
					taunt_index++;
					taunt(taunts[taunt_index]);				
				} else {
					if (ApplicationModel.player_won) {
						AutoFade.LoadLevel("TutorialCutscene",0.5F,0.5F,Color.black);
					}
					else {
						AutoFade.LoadLevel("MainMenu",0.5F,0.5F,Color.black);
					}
				}
			} else {
				this.finishWriting();
			}
		}
	}

	public void updateEnemySprite() {
		GameObject boss = GameObject.Find ("Boss");
		SpriteRenderer spriteRenderer = boss.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = this.GetEnemySprite(enemy.imageName);
	}

	private bool busyWriting() {
		GameObject taunt_text_box = GameObject.Find ("TauntText");
		TextMesh tm = taunt_text_box.GetComponent<TextMesh> ();
		OneCharAtTime onechardisplay = tm.GetComponent<OneCharAtTime>();
		// finished stays false while OneCharAtTime is still revealing characters.
		return !onechardisplay.finished;
	}

	private void finishWriting() {
		GameObject taunt_text_box = GameObject.Find ("TauntText");
		TextMesh tm = taunt_text_box.GetComponent<TextMesh> ();
		OneCharAtTime onechardisplay = tm.GetComponent<OneCharAtTime>();
		onechardisplay.finishWriting();
		
	}

	/// <summary>
	/// The order matters: the text is set and trimmed, WordWrap reflows it, and only then does
	/// refreshText(true) pass the wrapped text to OneCharAtTime.
	/// </summary>
	public void taunt(string taunt) {
		GameObject taunt_text_box = GameObject.Find ("TauntText");
		TextMesh tm = taunt_text_box.GetComponent<TextMesh> ();
		tm.text = taunt.Trim();
		WordWrap wp = taunt_text_box.GetComponent<WordWrap>();
		wp.wrap();
		OneCharAtTime onechardisplay = tm.GetComponent<OneCharAtTime>();
		onechardisplay.refreshText(true);
	}
}
