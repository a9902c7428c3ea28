/*
 * Keeps a rows-by-columns board of placed tile objects, snaps dropped tiles into cells, resolves
 * captures and plays their effects. Every addTile overload ends in the protected helper. On
 * success it locks the tile in place, and attemptCapture walks outward, flipping beaten neighbours
 * into captures_remaining. The updateTileGraphics coroutine then animates that queue and calls the
 * game controller's endTurnActions. Cell indices and board-local coordinates convert both ways
 * through indexToX/indexToY and localXToIndex/localYToIndex, and all four depend on tile_size from
 * calculateTileSize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileGrid : MonoBehaviour {
		public AudioClip success;
		public AudioClip failure;
		public AudioClip capture;
		protected AudioSource source;
		public GameObject[,] tiles;
		public GameObject gameController;
		protected WatchTurns turns;
		public int rows;
		public int columns;
		public float tile_size;

		/// <summary>
		/// Tiles flipped by the current placement: captureTile fills it, and updateTileGraphics
		/// drains and clears it.
		/// </summary>
		protected ArrayList captures_remaining;
		protected GameController game_controller_script;
        // Use this for initialization

		void Start () {
				// The grid is fixed at 5 by 5 here, overwriting any inspector values; tiles and
				// tile_size are both sized from these, so they must be set first.
				rows = 5;
				columns = 5;
				this.captures_remaining = new ArrayList ();
				this.source = GetComponent<AudioSource> ();
				this.gameController = GameObject.Find ("GameController");
				this.game_controller_script = this.gameController.GetComponent<GameController> ();
				this.turns = (WatchTurns)this.gameController.GetComponent ("WatchTurns");
				this.tiles = new GameObject[rows, columns];
				this.calculateTileSize ();
		}
	
		// Update is called once per frame
		void Update () {
		}

		protected void calculateTileSize() {
				SpriteRenderer sprite = (SpriteRenderer)(this.gameObject.GetComponent(typeof(SpriteRenderer)));
				// Width of one cell in board units: a board sprite 5 units wide with 5 rows gives
				// tile_size 1.
				this.tile_size = sprite.bounds.size.x / this.rows;
		}

		//place a tile where it is dropped
		public virtual bool addTile(GameObject t) {
			// Reparenting to the board first makes localPosition board-relative, so the drop point
			// can be turned into a cell; the previous parent is kept so a rejected tile can be put
			// back.
			Transform old_parent = t.transform.parent;
			t.transform.parent = this.gameObject.transform;
			// x picks the column j and y picks the row i.
			int j = localXToIndex (t.transform.localPosition.x);
			int i = localYToIndex (t.transform.localPosition.y);
			return this.addTile(t,i,j,old_parent);
		}

		//override that allows you to set the board position yourself
		public bool addTile(GameObject t, int i, int j) {
			Transform old_parent = t.transform.parent;
			t.transform.parent = this.gameObject.transform;
			return this.addTile(t, i, j,old_parent);
		}

		//helper
		protected bool addTile(GameObject t, int i, int j, Transform old_parent) {
			if (this.tiles[i,j] == null) {
				this.tiles[i,j] = t;
				Vector3 local_pos = new Vector3(this.indexToX(j),this.indexToY(i),t.transform.position.z);
				t.transform.localPosition = local_pos;
				this.source.PlayOneShot(this.success, 1);
				// Removing the drag and snap components and moving to layer 2, Unity's Ignore
				// Raycast layer, stops the placed tile from being picked up again.
				Destroy(t.GetComponent(typeof(ClickAndDrag)));
				Destroy(t.GetComponent(typeof(SnapToBoard)));
				t.layer = 2;
				// Captures are queued before the coroutine starts, so its loop sees every tile
				// flipped by this placement, cascades included.
				this.attemptCapture(t,i,j);
				// This runs even with no captures; the coroutine then finishes at once, and
				// endTurnActions is still called.
				StartCoroutine(this.updateTileGraphics());
				return true;
			}
			t.transform.parent = old_parent;

			this.source.PlayOneShot(this.failure, 1);
			return false;
		}

		//helper - safe board indexing
		protected GameObject getTile(int i, int j) {
				// Out-of-range indices give null, so neighbour lookups past the board edge read as
				// empty.
				if (i < this.tiles.GetLength (0) && j < this.tiles.GetLength (1) && i >= 0 && j >= 0) {
						return this.tiles [i, j];
				} else { 
						return null;
				}
		}

		//get the north neighbor of a tile at position (i,j)
		public GameObject getNorth(int i, int j) {
			// The row index grows northward, matching indexToY, where a higher row sits higher on
			// the board.
			return this.getTile(i + 1,j);
		}

		//get the south neighbor of a tile at position (i,j)
		public GameObject getSouth(int i, int j) {
			return this.getTile(i - 1,j);
		}

		//get the east neighbor of a tile at position (i,j)
		public GameObject getEast(int i, int j) {
			return this.getTile(i,j + 1);
		}

		//get the west neighbor of a tile at position (i,j)
		public GameObject getWest(int i, int j) {
			return this.getTile(i,j - 1);
		}

		/// <summary>
		/// Lists free cells column by column as GridPosition(row, column); an empty list means the
		/// board is full.
		/// </summary>
		public List<GridPosition> getEmptyCells() {
			List<GridPosition> empty_cells = new List<GridPosition>();
			for(int j = 0; j < tiles.GetLength(1); j++) { //columns
				for(int i = 0; i < tiles.GetLength(0); i++) { //rows
					if(this.tiles[i,j] == null) {
						empty_cells.Add(new GridPosition(i,j));
					}
				}
			}

			return empty_cells;
		}

		/// <summary>
		/// For each tile not owned by the player, this first calls reCalcSides with an empty string
		/// and 0. It then applies element and value to each side that faces an empty cell inside
		/// the board: empty north drives reCalcBottom, south reCalcTop, east reCalcLeft and west
		/// reCalcRight. The index checks are needed because getTile also returns null past the
		/// edge. With value 0, all four calls run whatever the neighbours.
		/// </summary>
		public void modifyBoardByElement(string element, int value) {
			for (int j = 0; j < tiles.GetLength(1); j++) { //columns
				for (int i = 0; i < tiles.GetLength(0); i++) { //rows
					if(this.tiles[i,j] != null) {
						GameObject tile = this.tiles[i,j];
						GameCard card = tile.GetComponent<GameCard>();
						if(!card.belongs_to_player) {
							card.card.reCalcSides(string.Empty,0);
							GameObject north = this.getNorth(i,j);
							GameObject south = this.getSouth(i,j);		
							GameObject east = this.getEast(i,j);
							GameObject west = this.getWest(i,j);
							if(value == 0 || (north == null && i != tiles.GetLength(0)-1))
								card.card.reCalcBottom(element, value);
							if(value == 0 || (south == null && i != 0))
								card.card.reCalcTop(element, value);
							if(value == 0 || (east == null && j != tiles.GetLength(1)-1))
								card.card.reCalcLeft(element, value);
							if(value == 0 || (west == null && j != 0))
								card.card.reCalcRight(element, value);
							card.updateSpritesForElementalComparison();
						}
					}
				}
			}
		}

		public bool isPlayerWinning() {
			int player_cell_count = 0;
			int enemy_cell_count = 0;
			for(int j = 0; j < tiles.GetLength(1); j++) { //columns
				for(int i = 0; i < tiles.GetLength(0); i++) { //rows
					if(tiles[i,j] != null) {
						GameObject t = tiles[i,j];
						GameCard gc= (GameCard)t.GetComponent("GameCard");
						if(gc.belongs_to_player) {
							player_cell_count++;
						}else{
							enemy_cell_count++;
						}
					}
				}
			}
			// A tie, including an empty board, counts as not winning.
			return player_cell_count > enemy_cell_count;
		}

		/// <summary>
		/// Ownership flips at once so later capture checks see the new owner; the visual flip waits
		/// for updateTileGraphics.
		/// </summary>
		protected void captureTile(GameObject tile) {
			GameCard gc = (GameCard)tile.GetComponent("GameCard");
			gc.belongs_to_player = !gc.belongs_to_player;
			gc.being_captured = true;
			captures_remaining.Add(tile);
		}

		/// <summary>
		/// Plays captures in queue order, 0.5 s apart, raising pitch by 0.2 each time; three
		/// captures take about 1.5 s and lift pitch by 0.6 before it is restored at the end.
		/// </summary>
		protected IEnumerator updateTileGraphics() {
				float wait = 0.5f;
				float original_pitch = this.source.pitch;
				for(int i=0; i < this.captures_remaining.Count; i++) {
						yield return new WaitForSeconds(wait);
						this.source.PlayOneShot(this.capture, 1);
						this.source.pitch += 0.2f;
						GameObject tile = (GameObject)this.captures_remaining[i];
						GameCard gc = (GameCard)tile.GetComponent("GameCard");
						gc.rotateAll(new Vector3(0f,0f,180 ),wait);
						gc.card.reCalcSides(string.Empty,0);
						gc.updateSpritesForElementalComparison();
						gc.toggleColors();
						gc.being_captured = false;
				}
				this.captures_remaining.Clear ();
				this.game_controller_script.endTurnActions();
				this.source.pitch = original_pitch;
		}

		/// <summary>
		/// Captures each occupied neighbour of the other owner when the placed tile's number on the
		/// chosen side is greater; ties do not capture. Before comparing, each neighbour gets
		/// reCalcSides with the placed card's element string and value, and the placed card is
		/// reset with an empty string and 0. A captured tile recurses from its own cell, which
		/// gives cascades. Each capture turns a tile to the placer's owner and only other-owner
		/// tiles are captured, so each tile flips at most once per chain.
		/// </summary>
		protected void attemptCapture(GameObject tile, int i, int j) {
			GameCard card = (GameCard)tile.GetComponent("GameCard");
			GameObject north = this.getNorth(i,j);
			GameObject south = this.getSouth(i,j);		
			GameObject east = this.getEast(i,j);
			GameObject west = this.getWest(i,j);

			if(north) {
				GameCard ncard = (GameCard)north.GetComponent("GameCard");
				ncard.card.reCalcSides(card.card.getElementString(),card.card.getElementValue());
				card.card.reCalcSides(string.Empty, 0);
				if(ncard.belongs_to_player != card.belongs_to_player) {
					int our_number;
					int their_number;
					// The side used depends on the placed card's owner: a player card compares its
					// top_num with the neighbour's top_num, and an enemy card compares bottom_num
					// with bottom_num.
					if(card.belongs_to_player) {
						our_number = card.card.top_num;
						their_number = ncard.card.top_num;
					}else{
						our_number = card.card.bottom_num;
						their_number = ncard.card.bottom_num;
					}
					if(our_number > their_number) {
						this.captureTile(north);
						this.attemptCapture(north, i + 1, j);
					}
				}
			}			
			if(south) {
				GameCard scard = (GameCard)south.GetComponent("GameCard");
				scard.card.reCalcSides(card.card.getElementString(),card.card.getElementValue());
				card.card.reCalcSides(string.Empty, 0);
				if(scard.belongs_to_player != card.belongs_to_player) {
					int our_number;
					int their_number;
					if(card.belongs_to_player) {
						our_number = card.card.bottom_num;
						their_number = scard.card.bottom_num;
					}else{
						our_number = card.card.top_num;
						their_number = scard.card.top_num;
					}
					if(our_number > their_number) {
						this.captureTile(south);
						this.attemptCapture(south, i - 1, j);
					}
				}
			}			
			if(east) {
					GameCard ecard = (GameCard)east.GetComponent("GameCard");
					ecard.card.reCalcSides(card.card.getElementString(),card.card.getElementValue());
					card.card.reCalcSides(string.Empty, 0);
					if(ecard.belongs_to_player != card.belongs_to_player) {
						int our_number;
						int their_number;
						if(card.belongs_to_player) {
							our_number = card.card.right_num;
							their_number = ecard.card.right_num;
						}else{
							our_number = card.card.left_num;
							their_number = ecard.card.left_num;
						}
						if(our_number > their_number) {
							this.captureTile(east);
							this.attemptCapture(east, i, j + 1);
						}
					}
			}			
			if(west) {
					GameCard wcard = (GameCard)west.GetComponent("GameCard");
					wcard.card.reCalcSides(card.card.getElementString(),card.card.getElementValue());
					card.card.reCalcSides(string.Empty, 0);
					if(wcard.belongs_to_player != card.belongs_to_player) {
						int our_number;
						int their_number;
						if(card.belongs_to_player) {
							our_number = card.card.left_num;
							their_number = wcard.card.left_num;
						}else{
							our_number = card.card.right_num;
							their_number = wcard.card.right_num;
						}
						if(our_number > their_number) {
							this.captureTile(west);
							this.attemptCapture(west, i, j - 1);
						}
					}
			}			
		}

		/// <summary>
		/// Centres cells on the board origin: with tile_size 1 and 5 rows, index 0 gives -2 and
		/// index 4 gives 2.
		/// </summary>
		public float indexToX(int index) {
			float x = index * this.tile_size;
			float centered_x = x - this.tile_size*this.rows/2;
			return centered_x + this.tile_size/2;
		}
		
		public float indexToY(int index) {
			float y = index * this.tile_size;
			float centered_y = y - this.tile_size*this.columns/2;
			return centered_y + this.tile_size/2;
		}

		protected int localXToIndex(float x) {
			// Inverse of indexToX: x = -2 gives 0; a drop at x = -3.1 rounds to -1, which is
			// pulled back to 0, and 5 is pulled down to 4.
			float j = x + this.tile_size*this.rows/2 - this.tile_size/2;
			int res = (int)Mathf.Round(j/this.tile_size);

			if(res == -1) 
				res = 0;

			else if (res == 5) 
				res = 4;

			return res;
		}

		protected int localYToIndex(float y) {
				float j = y + this.tile_size*this.columns/2 - this.tile_size/2;
				int res = (int)Mathf.Round(j/this.tile_size);

				if(res == -1) 
					res = 0;

				else if (res == 5) 
					res = 4;

				return res;
		}
}
