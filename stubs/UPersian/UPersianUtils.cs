// Stand-in for UPersian's UPersianUtils (an outside Unity library for Persian and Arabic text, which no
// package serves). Own code. Unity draws text left to right and letter by letter, so RtlFix hands it
// each line already shaped and in visual order: Arabic and Persian letters take their joined
// presentation forms, and the line is laid out right to left, with runs of Latin text and numbers kept
// left to right (a plain form of the Unicode bidirectional algorithm for a right-to-left line).
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UPersian.Utils
{
	public static class UPersianUtils
	{
		// Letter, its isolated presentation form, and how many forms follow it in the order isolated,
		// final, initial, medial: 1 joins neither side, 2 joins only the letter before it, 4 joins both.
		static readonly int[] Table = {
			0x0621, 0xFE80, 1, 0x0622, 0xFE81, 2, 0x0623, 0xFE83, 2, 0x0624, 0xFE85, 2, 0x0625, 0xFE87, 2,
			0x0626, 0xFE89, 4, 0x0627, 0xFE8D, 2, 0x0628, 0xFE8F, 4, 0x0629, 0xFE93, 2, 0x062A, 0xFE95, 4,
			0x062B, 0xFE99, 4, 0x062C, 0xFE9D, 4, 0x062D, 0xFEA1, 4, 0x062E, 0xFEA5, 4, 0x062F, 0xFEA9, 2,
			0x0630, 0xFEAB, 2, 0x0631, 0xFEAD, 2, 0x0632, 0xFEAF, 2, 0x0633, 0xFEB1, 4, 0x0634, 0xFEB5, 4,
			0x0635, 0xFEB9, 4, 0x0636, 0xFEBD, 4, 0x0637, 0xFEC1, 4, 0x0638, 0xFEC5, 4, 0x0639, 0xFEC9, 4,
			0x063A, 0xFECD, 4, 0x0641, 0xFED1, 4, 0x0642, 0xFED5, 4, 0x0643, 0xFED9, 4, 0x0644, 0xFEDD, 4,
			0x0645, 0xFEE1, 4, 0x0646, 0xFEE5, 4, 0x0647, 0xFEE9, 4, 0x0648, 0xFEED, 2, 0x0649, 0xFEEF, 2,
			0x064A, 0xFEF1, 4,
			// Persian: peh, tcheh, jeh, keheh, gaf, farsi yeh
			0x067E, 0xFB56, 4, 0x0686, 0xFB7A, 4, 0x0698, 0xFB8A, 2, 0x06A9, 0xFB8E, 4, 0x06AF, 0xFB92, 4,
			0x06CC, 0xFBFC, 4,
		};
		// Alef variants after lam, and the isolated lam-alef ligature each makes (its final form follows).
		const string LigatureAlefs = "\u0622\u0623\u0625\u0627";
		const string Ligatures = "\uFEF5\uFEF7\uFEF9\uFEFB";
		const char Lam = '\u0644', Tatweel = '\u0640';
		const string Mirrored = "()[]{}<>\u00AB\u00BB";
		const string NumberSeparators = ".,:/\u060C\u066B\u066C";
		const string NumberSuffixes = "%$#\u00B0\u066A";

		static readonly Dictionary<char, int> IsolatedForm = new Dictionary<char, int>();
		static readonly Dictionary<char, int> FormCount = new Dictionary<char, int>();

		enum Dir { R, L, EN, AN, N, NSM }

		static UPersianUtils()
		{
			for (int i = 0; i < Table.Length; i += 3)
			{
				IsolatedForm[(char)Table[i]] = Table[i + 1];
				FormCount[(char)Table[i]] = Table[i + 2];
			}
		}

		/// <summary>Shapes each line of text and puts it in visual right-to-left order; lines ('\n') stay
		/// in their order. A line with no right-to-left letter is left as it is.</summary>
		public static string RtlFix(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				bool cr = line.EndsWith("\r");
				if (cr)
					line = line.Substring(0, line.Length - 1);
				lines[i] = Reorder(Shape(line)) + (cr ? "\r" : "");
			}
			return string.Join("\n", lines);
		}

		static bool IsMark(char c)
		{
			return CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark;
		}

		static int Forms(char c)
		{
			return FormCount.TryGetValue(c, out int n) ? n : 0;
		}

		// The nearest letter before (step -1) or after (step 1) index i, passing over vowel marks.
		static char Neighbour(string s, int i, int step)
		{
			for (i += step; i >= 0 && i < s.Length; i += step)
				if (!IsMark(s[i]))
					return s[i];
			return '\0';
		}

		static string Shape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				int forms = Forms(c);
				if (forms == 0)
				{
					sb.Append(c);
					continue;
				}
				char before = Neighbour(s, i, -1);
				bool joinsBefore = forms > 1 && (before == Tatweel || Forms(before) == 4);
				int alef = c == Lam && i + 1 < s.Length ? LigatureAlefs.IndexOf(s[i + 1]) : -1;
				if (alef >= 0)
				{
					sb.Append((char)(Ligatures[alef] + (joinsBefore ? 1 : 0)));
					i++;
					continue;
				}
				char after = Neighbour(s, i, 1);
				bool joinsAfter = forms == 4 && (after == Tatweel || Forms(after) > 1);
				int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
				sb.Append((char)(IsolatedForm[c] + form));
			}
			return sb.ToString();
		}

		static Dir Classify(char c)
		{
			if (IsMark(c))
				return Dir.NSM;
			if ((c >= '0' && c <= '9') || (c >= '\u06F0' && c <= '\u06F9'))
				return Dir.EN;
			if (c >= '\u0660' && c <= '\u0669')
				return Dir.AN;
			if (!char.IsLetter(c))
				return Dir.N;
			bool rtl = (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
			return rtl ? Dir.R : Dir.L;
		}

		static string Reorder(string s)
		{
			int n = s.Length;
			var dir = new Dir[n];
			bool anyRtl = false;
			for (int i = 0; i < n; i++)
			{
				dir[i] = Classify(s[i]);
				// A vowel mark takes the direction of the letter it sits on.
				if (dir[i] == Dir.NSM)
					dir[i] = i > 0 ? dir[i - 1] : Dir.R;
				anyRtl |= dir[i] == Dir.R || dir[i] == Dir.AN;
			}
			if (!anyRtl)
				return s;
			// Digits that follow Latin text belong to it.
			Dir strong = Dir.R;
			for (int i = 0; i < n; i++)
			{
				if (dir[i] == Dir.R || dir[i] == Dir.L)
					strong = dir[i];
				else if (dir[i] == Dir.EN && strong == Dir.L)
					dir[i] = Dir.L;
			}
			// One separator between digits of a kind, and % and the like beside digits, join the number.
			for (int i = 0; i < n; i++)
			{
				if (dir[i] != Dir.N)
					continue;
				if (NumberSeparators.IndexOf(s[i]) >= 0 && i > 0 && i + 1 < n && dir[i - 1] == dir[i + 1]
					&& (dir[i - 1] == Dir.EN || dir[i - 1] == Dir.AN))
					dir[i] = dir[i - 1];
				else if (NumberSuffixes.IndexOf(s[i]) >= 0 && ((i > 0 && dir[i - 1] == Dir.EN) || (i + 1 < n && dir[i + 1] == Dir.EN)))
					dir[i] = Dir.EN;
			}
			// Spaces and punctuation go left to right only between two left-to-right letters.
			for (int i = 0; i < n; i++)
			{
				if (dir[i] != Dir.N)
					continue;
				int end = i;
				while (end < n && dir[end] == Dir.N)
					end++;
				bool ltr = i > 0 && dir[i - 1] == Dir.L && end < n && dir[end] == Dir.L;
				for (int k = i; k < end; k++)
					dir[k] = ltr ? Dir.L : Dir.R;
				i = end - 1;
			}
			// Letters with their marks, each marked left to right or not.
			var units = new List<string>();
			var ltrUnit = new List<bool>();
			for (int i = 0; i < n; i++)
			{
				if (i > 0 && IsMark(s[i]))
				{
					units[units.Count - 1] += s[i];
					continue;
				}
				units.Add(s[i].ToString());
				ltrUnit.Add(dir[i] != Dir.R);
			}
			// Right to left overall; each left-to-right run keeps its own order.
			var sb = new StringBuilder(n);
			for (int i = units.Count - 1; i >= 0; i--)
			{
				if (!ltrUnit[i])
				{
					int m = units[i].Length == 1 ? Mirrored.IndexOf(units[i][0]) : -1;
					sb.Append(m >= 0 ? Mirrored[m ^ 1].ToString() : units[i]);
					continue;
				}
				int j = i;
				while (j > 0 && ltrUnit[j - 1])
					j--;
				for (int k = j; k <= i; k++)
					sb.Append(units[k]);
				i = j;
			}
			return sb.ToString();
		}
	}
}
