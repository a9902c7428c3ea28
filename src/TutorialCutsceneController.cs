/*
 * Shows tutorial messages one click at a time, then loads the next scene. Start loads enemy data,
 * selects enemy -1, builds the message list from the ApplicationModel outcome flags and types out
 * the first message. Update advances on each Fire1 press. Every text helper finds the TutorialText
 * object by name and works through its TextMesh, WordWrap and OneCharAtTime components.
 */
using UnityEngine;

public class TutorialCutsceneController : Controller {
		public Enemy enemy;
		private string[] messages;
		private int message_index;
		// Use this for initialization
		void Start () {
		TextAsset data = Resources.Load("xml/enemies") as TextAsset;
		EnemyCollection ec = EnemyCollection.DeserializeFromString(data.text);
		enemies = ec.enemies;
		this.enemy = this.getEnemy (-1);
		ApplicationModel.enemy_id = -1;
		this.initMessages ();
		this.message_index = 0;
		this.write (this.messages [0]);
		}
	
		// Update is called once per frame
		void Update () {
			if (Input.GetButtonDown ("Fire1")) {
					// A click while text is still typing only completes the current message; the
					// next click moves on.
					if (!this.busyWriting ()) {		
							this.message_index++;
							if (this.message_index < this.messages.Length) {
									this.write (this.messages [this.message_index]);
							} else if (ApplicationModel.tutorial_complete == true) {
									AutoFade.LoadLevel("MainMenu", 0.5f, 0.5f, Color.black);
							} else if (ApplicationModel.demo_complete == true) { 
									ApplicationModel.demo_complete = false;
									AutoFade.LoadLevel("MainMenu", 0.5f, 0.5f, Color.black);
								} else {
									AutoFade.LoadLevel("TutorialGameView", 0.5f, 0.5f, Color.black);
							}
					} else {
							this.finishWriting ();
					}
			}			
		}

		void initMessages() {
				// Branches are tested in order, so a loss gives the single retry message whatever
				// the other flags say, and a win with neither completion flag set falls through to
				// the three-message introduction.
				if(ApplicationModel.player_won == false) {
				messages = new string[1];
				messages[0] = "What happened!?  \n\n ... \n\n Well, we can't  continue until you can beat me, so let's try again!  \n\n Keep in mind that if an enemy turns the tide with a cascade, chances are theres a way to get that cascade right back!";
				} else if (ApplicationModel.player_won == true && ApplicationModel.tutorial_complete == true) {
						messages = new string[1];
						messages[0] = "Ooh, you beat me again! Good job. I hope that means you’re ready for monsters who aren’t as nice as I am.  \n\nTry out Quick Battle for a greater challenge!";
				} else if (ApplicationModel.player_won == true && ApplicationModel.demo_complete == true) {
						messages = new string[1];
						messages[0] = "Congratulations, you have beaten the free demo of MonGirl Tile! Thank you for playing!\n\nWe hope to have the full game completed soon, with custom deck building, rpg elements and a diverse array of challenges! Follow our progress at www.valrerel.example!";
				
				} else {
				messages = new string[3];
				messages[0] = "Welcome to MonGirl Tile! \n\nI’m Ibrianna, and I’ll be your guide.";
				messages[1] = "There’s a bit of an invasion going on; demons and monsters girls are everywhere.\n\nWhy? Well... Story Mode will tell you all about that. I’m only here to teach you how to battle with monsters on an even footing.";
				messages[2] = "All monster girls are bound to obey the rules of Mon Girl Tile and use it to resolve conflicts. It’s the only way someone like you has a chance to defeat them.\n\nYou can use some of my tiles to play for now.\nLet’s have a match so you can see how it works!";
				}
		}

		bool busyWriting() {
				GameObject go = GameObject.Find ("TutorialText");
				TextMesh tm = go.GetComponent<TextMesh> ();
				OneCharAtTime oneAtATime = tm.GetComponent<OneCharAtTime> ();
				return !oneAtATime.finished;
		}
	
		void finishWriting() {
				GameObject go = GameObject.Find ("TutorialText");
				TextMesh tm = go.GetComponent<TextMesh> ();
				OneCharAtTime oneAtATime = tm.GetComponent<OneCharAtTime> ();
				oneAtATime.finishWriting ();
		}

		public void write(string taunt) {
				GameObject go = GameObject.Find ("TutorialText");
				TextMesh tm = go.GetComponent<TextMesh> ();
				// Trims the message, rewraps it, then restarts the typing effect with
				// refreshText(false).
				tm.text = taunt.Trim ();
				WordWrap ww = go.GetComponent<WordWrap> ();
				ww.wrap ();
				OneCharAtTime oneAtATime = tm.GetComponent<OneCharAtTime> ();
				oneAtATime.refreshText (false);			
		}
}
