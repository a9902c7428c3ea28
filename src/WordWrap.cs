using UnityEngine;

/// <summary>
/// Re-breaks this object's TextMesh text between words so no line is wider than rowLimit world
/// units, as the text's renderer measures it. Line breaks already in the text stay, runs of spaces
/// become one, and a word wider than the limit keeps a line of its own.
/// </summary>
public class WordWrap : MonoBehaviour {
	public float rowLimit;

	public void wrap() {
		TextMesh text_mesh = GetComponent<TextMesh>();
		Renderer text_renderer = GetComponent<Renderer>();
		string[] paragraphs = text_mesh.text.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++) {
			string wrapped = "";
			string line = "";
			foreach (string word in paragraphs[p].Split(' ')) {
				if (word.Length == 0) {
					continue;
				}
				if (line.Length == 0) {
					line = word;
					continue;
				}
				// The renderer's bounds follow the text, so each candidate line is measured by
				// showing it.
				text_mesh.text = line + " " + word;
				if (text_renderer.bounds.size.x > this.rowLimit) {
					wrapped += line + "\n";
					line = word;
				} else {
					line = line + " " + word;
				}
			}
			paragraphs[p] = wrapped + line;
		}
		text_mesh.text = string.Join("\n", paragraphs);
	}
}
