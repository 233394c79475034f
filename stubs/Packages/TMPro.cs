// Stand-in for TextMesh Pro: text components that keep their text and colour, and a layout that makes one
// quad per visible character (a fixed advance per character, lines split at '\n'), so textInfo is real.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center, Right }

    public struct TMP_CharacterInfo
    {
        public char character;
        public bool isVisible;
        public int materialReferenceIndex;
        public int vertexIndex;
        public Vector3 bottomLeft, topRight;
    }
    public struct TMP_LineInfo { public int firstCharacterIndex, lastCharacterIndex; }
    public struct TMP_MeshInfo { public Vector3[] vertices; public Mesh mesh; }

    public class TMP_TextInfo
    {
        public int characterCount, lineCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { vertices = new Vector3[0], mesh = new Mesh() } };
    }

    public class TMP_Text : Behaviour
    {
        [SerializeField] string m_text = "";
        public Color color = Color.white;
        public float fontSize = 36;
        public TextAlignmentOptions alignment;
        [NonSerialized] TMP_TextInfo info;
        public string text
        {
            get => m_text;
            // In this stub, TEXT_CHANGED_EVENT fires as soon as the text is set, whereas TextMesh
            // Pro raises it when the text mesh is regenerated.
            set { m_text = value ?? ""; if (info != null) Layout(); TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this); }
        }
        public TMP_TextInfo textInfo => info ?? Layout();

        public void ForceMeshUpdate() => Layout();

        TMP_TextInfo Layout()
        {
            var ti = info ??= new TMP_TextInfo();
            var chars = new List<TMP_CharacterInfo>();
            var lines = new List<TMP_LineInfo>();
            var verts = new List<Vector3>();
            float advance = fontSize * 0.5f;
            int line = 0, col = 0, first = 0;
            foreach (char ch in m_text)
            {
                // In this stub, a '\n' gets no entry in characterInfo and an empty line gets no
                // entry in lineInfo, so character indices and line counts can differ from TextMesh
                // Pro's, which keeps line feeds as characters.
                if (ch == '\n')
                {
                    if (chars.Count > first) lines.Add(new TMP_LineInfo { firstCharacterIndex = first, lastCharacterIndex = chars.Count - 1 });
                    first = chars.Count; line++; col = 0;
                    continue;
                }
                // The stub lays characters out from the left with no word wrapping, and alignment
                // is never read.
                var bl = new Vector3(col * advance, -line * fontSize, 0);
                var tr = bl + new Vector3(advance, fontSize, 0);
                bool visible = !char.IsWhiteSpace(ch);
                chars.Add(new TMP_CharacterInfo { character = ch, isVisible = visible, vertexIndex = verts.Count, bottomLeft = bl, topRight = tr });
                if (visible) verts.AddRange(new[] { bl, new Vector3(bl.x, tr.y, 0), tr, new Vector3(tr.x, bl.y, 0) });
                col++;
            }
            if (chars.Count > first) lines.Add(new TMP_LineInfo { firstCharacterIndex = first, lastCharacterIndex = chars.Count - 1 });
            ti.characterInfo = chars.ToArray();
            ti.characterCount = chars.Count;
            ti.lineInfo = lines.ToArray();
            ti.lineCount = lines.Count;
            var mesh = new Mesh { vertices = verts.ToArray() };
            ti.meshInfo = new[] { new TMP_MeshInfo { vertices = mesh.vertices, mesh = mesh } };
            return ti;
        }

        /// <summary>Shows the mesh as the text's geometry (the laid-out vertices in textInfo stay as they are).</summary>
        public void UpdateGeometry(Mesh mesh, int index) => textInfo.meshInfo[index].mesh = mesh;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }

    public class FastAction<A>
    {
        readonly List<Action<A>> actions = new List<Action<A>>();
        public void Add(Action<A> a) => actions.Add(a);
        public void Remove(Action<A> a) => actions.Remove(a);
        public void Call(A arg) { foreach (var a in actions.ToArray()) a(arg); }
    }

    public static class TMPro_EventManager
    {
        public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
    }
}
