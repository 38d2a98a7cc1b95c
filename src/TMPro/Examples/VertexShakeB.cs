/*
 * Animates a TextMeshPro text by rebuilding its vertices about ten times a second. Every visible
 * character gets its own random scale, and every line gets one small random tilt about its own
 * centre. A coroutine started once in Start reads the text's mesh info, writes the transformed
 * positions into a private copy and uploads that copy to each mesh. The text-changed event is
 * registered only while the component is enabled. It sets a flag that makes the coroutine resize
 * its copy before the next pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class VertexShakeB : MonoBehaviour
    {
        /// <summary>
        /// Fetched in Awake, so it exists before Start launches the coroutine.
        /// </summary>
        private TMP_Text m_TextComponent;

        /// <summary>
        /// Set by the text-changed handler and once when the coroutine starts. While it is true,
        /// the next loop pass rebuilds the per-mesh vertex copies to the current mesh sizes.
        /// </summary>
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
            // Registration is paired with the removal in OnDisable, so the handler only fires
            // while this component is enabled.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
        }


        void OnDisable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
        }

        void Start()
        {
            StartCoroutine(ShakeVertices());
        }

        /// <summary>
        /// Only raises the flag; the reallocation waits for the coroutine's next pass.
        /// </summary>
        void ON_TEXT_CHANGED(Object obj)
        {
            if (obj = m_TextComponent)
                hasTextChanged = true;
        }

        /// <summary>
        /// Method to shake the vertices of a TMP Text object.
        /// </summary>
        IEnumerator ShakeVertices()
        {
            // Force an update of the mesh 
            m_TextComponent.ForceMeshUpdate();

            TMP_TextInfo textInfo = m_TextComponent.textInfo;

            // Holds one destination array per sub-mesh. It starts empty so that the first pass,
            // forced by the flag set below, allocates it.
            Vector3[][] copyOfVertices = new Vector3[0][];

            hasTextChanged = true;

            while (true)
            {

                // Allocate new vertices
                if (hasTextChanged)
                {
                    // The outer array only grows. When the text uses fewer sub-meshes, the extra
                    // slots stay but are never uploaded, because uploads stop at meshInfo.Length.
                    if (copyOfVertices.Length < textInfo.meshInfo.Length)
                        copyOfVertices = new Vector3[textInfo.meshInfo.Length][];

                    // Allocate the size of the vertices
                    for (int i = 0; i < textInfo.meshInfo.Length; i++)
                    {
                        // Inner arrays are replaced with zero-filled ones that match each mesh.
                        // Entries belonging to characters the loop skips stay zero until the next
                        // text change.
                        int length = textInfo.meshInfo[i].vertices.Length;
                        copyOfVertices[i] = new Vector3[length];
                    }

                    hasTextChanged = false;
                }

                int characterCount = textInfo.characterCount;

                // If No Characters then just yield and wait for some text to be added
                if (characterCount == 0)
                {
                    // While the text is empty, the loop checks again every 0.25 s and uploads
                    // nothing.
                    yield return new WaitForSeconds(0.25f);
                    continue;
                }


                int lineCount = textInfo.lineCount;

                for (int i = 0; i < lineCount; i++)
                {
                    int firstCharacterOfLine = textInfo.lineInfo[i].firstCharacterIndex;
                    int lastCharacterOfLine = textInfo.lineInfo[i].lastCharacterIndex;

                    // Centre of the line's box, from the first character's bottom-left corner to
                    // the last character's top-right corner. For example, (0,-10) and (100,20)
                    // give (50,5), the point the line tilt pivots on.
                    Vector3 offset = (textInfo.characterInfo[firstCharacterOfLine].bottomLeft + textInfo.characterInfo[lastCharacterOfLine].topRight) / 2;                    
                    
                    // Setup the Rotation matrix for the characters that belong to the current line.
                    Quaternion lineRotation = Quaternion.Euler(0, 0, Random.Range(-0.25f, 0.25f));

                    // The range includes the last character, because the line info gives its
                    // index, not a count.
                    for (int j = firstCharacterOfLine; j <= lastCharacterOfLine; j++)
                    {

                        // Skipped characters have none of their four copy entries written on this
                        // pass.
                        if (!textInfo.characterInfo[j].isVisible)
                            continue;

                        // Get the index of the mesh used by this character.
                        int meshIndex = textInfo.characterInfo[j].materialReferenceIndex;

                        int vertexIndex = textInfo.characterInfo[j].vertexIndex;

                        // Get a reference the vertices array for this text object mesh;
                        Vector3[] vertices = textInfo.meshInfo[meshIndex].vertices;

                        // Midpoint of the diagonal from vertex 0 to vertex 2, the point the random
                        // scale is taken around.
                        Vector3 charMidBasline = (vertices[vertexIndex + 0] + vertices[vertexIndex + 2]) / 2;

                        // Need to translate all 4 vertices of the character to aligned with the middle of the character's baseline.
                        copyOfVertices[meshIndex][vertexIndex + 0] = vertices[vertexIndex + 0] - charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 1] = vertices[vertexIndex + 1] - charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 2] = vertices[vertexIndex + 2] - charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 3] = vertices[vertexIndex + 3] - charMidBasline;

                        // Next create a random scale matrix for this character and multiply all its vertices with this matrix
                        float randomScale = Random.Range(0.95f, 1.05f);

                        // A uniform factor between 0.95 and 1.05 is drawn anew for each character
                        // on each pass, so characters grow and shrink by up to 5 percent.
                        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.one, Quaternion.identity, Vector3.one * randomScale);

                        copyOfVertices[meshIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 0]);
                        copyOfVertices[meshIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 1]);
                        copyOfVertices[meshIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 2]);
                        copyOfVertices[meshIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 3]);

                        // Need to translate all 4 vertices of the character back to their original position.
                        copyOfVertices[meshIndex][vertexIndex + 0] += charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 1] += charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 2] += charMidBasline;
                        copyOfVertices[meshIndex][vertexIndex + 3] += charMidBasline;
                        
                        // Translate all 4 vertices of the character to align with the middle of the line.
                        copyOfVertices[meshIndex][vertexIndex + 0] -= offset;
                        // Moving the line centre to the origin before the rotation, and back
                        // afterwards, makes the tilt pivot on the line centre rather than on the
                        // origin.
                        copyOfVertices[meshIndex][vertexIndex + 1] -= offset;
                        copyOfVertices[meshIndex][vertexIndex + 2] -= offset;
                        copyOfVertices[meshIndex][vertexIndex + 3] -= offset;
                                           
                        // Setup the Rotation Matrix of the line for this character.
                        matrix = Matrix4x4.TRS(Vector3.one, lineRotation, Vector3.one);

                        // Apply Rotation Matrix to all characters that belong to this line.
                        copyOfVertices[meshIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 0]);
                        // The rotation is shared by the whole line and drawn once per line per
                        // pass, between -0.25 and 0.25 degrees around z, so the line tilts as one
                        // piece.
                        copyOfVertices[meshIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 1]);
                        copyOfVertices[meshIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 2]);
                        copyOfVertices[meshIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 3]);

                        // Translate all 4 vertices of the character to back to its original position.
                        copyOfVertices[meshIndex][vertexIndex + 0] += offset;
                        copyOfVertices[meshIndex][vertexIndex + 1] += offset;
                        copyOfVertices[meshIndex][vertexIndex + 2] += offset;
                        copyOfVertices[meshIndex][vertexIndex + 3] += offset;
                    }
                }


                // Upload the mesh with the revised information
                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    // Assigning the copy to the Mesh leaves meshInfo's own vertex arrays
                    // untouched. Every pass therefore starts again from the laid-out positions,
                    // and the random scale and tilt do not build up over time.
                    textInfo.meshInfo[i].mesh.vertices = copyOfVertices[i];
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                // The 0.1 s wait gives about ten new random poses per second.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
