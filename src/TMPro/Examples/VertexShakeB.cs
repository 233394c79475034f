using System.Collections;
using UnityEngine;

namespace TMPro.Examples
{
    using System;

    /// <summary>
    /// Shakes a TMP_Text every 0.1 s. Each line tilts by a new random angle around its own center,
    /// and each visible character is scaled by a random factor around the midpoint of its quad.
    /// </summary>
    public class VertexShakeB : MonoBehaviour
    {
        private TMP_Text m_TextComponent;

        private bool hasTextChanged;

        public float AngleMultiplier = 1.0f;

        public float SpeedMultiplier = 1.0f;

        public float CurveScale = 1.0f;


        void Awake()
        {
            m_TextComponent = GetComponent<TMP_Text>();
        }


        void OnEnable()
        {
            // Subscribe to event fired when text object has been regenerated.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
        }


        void OnDisable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
        }


        void Start()
        {
            // Runs once only. Deactivating the GameObject stops the coroutine, and Start does not
            // run again on re-enable, so the effect does not resume.
            StartCoroutine(AnimateVertexColors());
        }


        // Event received when the text object has changed.
        void ON_TEXT_CHANGED(UnityEngine.Object obj)
        {
            // The event fires for every TMP text object, so only this component's own text marks
            // the buffers as stale.
            if (obj == m_TextComponent)
                hasTextChanged = true;
        }


        /// <summary>
        /// Method to animate vertex positions of a TMP Text object.
        /// </summary>
        IEnumerator AnimateVertexColors()
        {
            // Force an update of the mesh to get valid information.
            m_TextComponent.ForceMeshUpdate();


            TMP_TextInfo textInfo = m_TextComponent.textInfo;
            // Starts empty so the first pass through the change block always allocates.
            Vector3[][] copyOfVertices = new Vector3[0][];

            // flag to state the TEXT HAS CHANGED IN SOME WAY
            // Need to set to true for one cycle in order to make all dictionaries etc.
            hasTextChanged = true;

            while (true)
            {
                // if the textObject HAS CHANGED, RUN THIS IF STATEMENT
                if (hasTextChanged)
                {
                    // if all of the current vertices don't fit into
                    // the bigger list:
                    if (copyOfVertices.Length < textInfo.meshInfo.Length)
                    {
                        // Allocated a new array that can fit the extra material's verts
                        copyOfVertices = new Vector3[textInfo.meshInfo.Length][];
                    }

                    // iterate through each material of the textObjectInfo list:
                    for (int i = 0; i < textInfo.meshInfo.Length; i++)
                    {
                        // Gets the number of vertexes at each textMesh:
                        int length = textInfo.meshInfo[i].vertices.Length;

                        // Allocates the buffer for the modified vertices
                        copyOfVertices[i] = new Vector3[length];
                    }

                    // Sets "hasTextChanged" to false so the script doesn't
                    // update any of the dictionaries constanly anymore.
                    hasTextChanged = false;
                }

                int characterCount = textInfo.characterCount;

                // With no characters nothing is uploaded; the loop polls every 0.25 s until text
                // appears.
                if (characterCount == 0)
                {
                    yield return new WaitForSeconds(0.25f);
                    continue;
                }

                int lineCount = textInfo.lineCount;

                for (int i = 0; i < lineCount; i++)
                {
                    int firstCharacterOfLine = textInfo.lineInfo[i].firstCharacterIndex;
                    int lastCharacterOfLine = textInfo.lineInfo[i].lastCharacterIndex;

                    // Get the center of the line
                    Vector3 center = (textInfo.characterInfo[firstCharacterOfLine].bottomLeft + textInfo.characterInfo[lastCharacterOfLine].topRight) / 2;
                    // One tilt per line, re-rolled every tick, between -0.25 and 0.25 degrees. A
                    // glyph 200 units from the line center moves at most about 0.9 units.
                    Quaternion curveMatrix = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-0.25f, 0.25f));


                    for (int j = firstCharacterOfLine; j <= lastCharacterOfLine; j++)
                    {
                        // Skip Characters that are not visible
                        if (!textInfo.characterInfo[j].isVisible)
                            continue;

                        // Each material has its own mesh and vertex array, so the buffer is chosen
                        // per character.
                        int materialIndex = textInfo.characterInfo[j].materialReferenceIndex;

                        // Each character owns the four consecutive vertices starting here, and all
                        // four are written below.
                        int vertexIndex = textInfo.characterInfo[j].vertexIndex;

                        // Reads the untouched source vertices, never the copy, so the jitter does
                        // not build up across ticks. Only mesh.vertices receives the copy.
                        Vector3[] sourceVertices = textInfo.meshInfo[materialIndex].vertices;

                        // Compute the baseline mid point for each character
                        Vector3 offset = (sourceVertices[vertexIndex + 0] + sourceVertices[vertexIndex + 2]) / 2;

                        // Apply offset to adjust our pivot point.
                        copyOfVertices[materialIndex][vertexIndex + 0] = sourceVertices[vertexIndex + 0] - offset;
                        copyOfVertices[materialIndex][vertexIndex + 1] = sourceVertices[vertexIndex + 1] - offset;
                        copyOfVertices[materialIndex][vertexIndex + 2] = sourceVertices[vertexIndex + 2] - offset;
                        copyOfVertices[materialIndex][vertexIndex + 3] = sourceVertices[vertexIndex + 3] - offset;

                        // Compute random scale.
                        float randomScale = UnityEngine.Random.Range(0.95f, 1.05f);

                        // Setup the Matrix for the scale change.
                        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.one, Quaternion.identity, Vector3.one * randomScale);

                        // Apply matrix to shift vertices.
                        copyOfVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 0]);
                        // With a scale from 0.95 to 1.05, a corner 10 units from the pivot ends up
                        // between 9.5 and 10.5 units away.
                        copyOfVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 1]);
                        copyOfVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 2]);
                        copyOfVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 3]);

                        // Apply pivot offset back to our original source vertices
                        copyOfVertices[materialIndex][vertexIndex + 0] += offset;
                        copyOfVertices[materialIndex][vertexIndex + 1] += offset;
                        copyOfVertices[materialIndex][vertexIndex + 2] += offset;
                        copyOfVertices[materialIndex][vertexIndex + 3] += offset;

                        // Move vertices relative to the line center
                        copyOfVertices[materialIndex][vertexIndex + 0] -= center;
                        // Scaling about the glyph pivot is already finished here. The rotation
                        // below turns about the shared line center, so the line tilts as one row.
                        copyOfVertices[materialIndex][vertexIndex + 1] -= center;
                        copyOfVertices[materialIndex][vertexIndex + 2] -= center;
                        copyOfVertices[materialIndex][vertexIndex + 3] -= center;

                        // Setup Matrix for the Rotation
                        matrix = Matrix4x4.TRS(Vector3.one, curveMatrix, Vector3.one);

                        // Apply new rotation to vertices
                        copyOfVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 0]);
                        copyOfVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 1]);
                        copyOfVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 2]);
                        copyOfVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 3]);

                        copyOfVertices[materialIndex][vertexIndex + 0] += center;
                        copyOfVertices[materialIndex][vertexIndex + 1] += center;
                        copyOfVertices[materialIndex][vertexIndex + 2] += center;
                        copyOfVertices[materialIndex][vertexIndex + 3] += center;
                    }
                }

                // Upload the mesh with the revised information
                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    // Replaces every material's mesh, so copyOfVertices needs an entry for each
                    // meshInfo index, which the allocation block ensures.
                    textInfo.meshInfo[i].mesh.vertices = copyOfVertices[i];
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                // A fixed 0.1 s step gives ten shakes per second whatever the frame rate.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
