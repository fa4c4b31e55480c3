/*
 * Static helpers shared across the game: a reflection name lookup, animation and renderer tweaks,
 * a blocking HTTP HEAD check, a lock-guarded seeded random source, mesh builders and searches
 * through transforms and components. GeneratorText and GeneratorPlane fill vertex, UV and index
 * arrays through CreateSequencePlane, then add a new MeshFilter and MeshRenderer to the given
 * object. Both RandomRange overloads draw from the static System.Random that SetRandomSeed
 * creates, and they seed it with 1024 if it was never seeded. FindTransform is an extension on
 * Transform, so it can be called as transform.FindTransform(name).
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using System.Collections.Specialized;

namespace GameCore
{
    public static class Utility
    {
        // 取得名稱
        public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            // Works only when the lambda body is a field or property access, as in () =>
            // someField, which yields "someField"; any other body makes this cast throw
            // InvalidCastException.
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        // 是否正在播放動畫
        public static string GetCurrentPlayingAnimationClip(Animation kAniParent)
        {
            // Returns the first playing state in the Animation's enumeration order, so when clips
            // blend the others are ignored; an empty string means none is playing.
            foreach(AnimationState pkAniState in kAniParent)
            {
                if(kAniParent.IsPlaying(pkAniState.name))
                {
                    return pkAniState.name; 
                }
            }
            return string.Empty;
        }

        // 設定透明度
        public static void SetAlpha(GameObject go, float newAlpha)
        {
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();

            foreach(Renderer renderer in renderers)
            {
                // Reading renderer.material gives each renderer its own material instance, so the
                // alpha change does not reach other objects sharing the material.
                Color newColor = renderer.material.color;
                newColor.a = newAlpha;
                renderer.material.color = newColor;
            }
        }

        /// <summary>
        /// provide a url to check if a file exist on the web.
        /// </summary>
        public static bool WebFileExists(string uri)
        {
            // Starts at -1 so a failed request gives false; a missing or unparsable header makes
            // TryParse set it to 0, which is also false.
            long contentLength = -1;
            var request = System.Net.WebRequest.Create(uri);
            // HEAD fetches only headers, so the body is never downloaded; GetResponse blocks the
            // calling thread until the server answers or fails.
            request.Method = "HEAD";
            System.Net.WebResponse resp;
            try
            {
                resp = request.GetResponse();
            }
            catch
            {
                // Any failure, including an error status that GetResponse raises as WebException,
                // counts as no file.
                resp = null;
            }

            if(resp != null)
            {
                NameValueCollection headers = resp.Headers;
                string contLength = headers.Get("Content-Length");
                Int64.TryParse(contLength, out contentLength);
                resp.Close();
            }

            // A file that exists but reports zero length, or omits Content-Length, is reported as
            // absent.
            return contentLength > 0;
        }

        // 設定亂數種子 多執行緒安全的設定
        public static void SetRandomSeed(int iValue)
        {
            // A new instance restarts the sequence, so the same seed reproduces the same
            // RandomRange results in the same call order.
            mNetRandom = new System.Random(iValue);

            // Unity's own generator gets the same seed, so UnityEngine.Random calls repeat as
            // well.
            UnityEngine.Random.seed = iValue;
            randSeed = true;

            iCallCount = 0;

            OriginThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
        // 多執行緒安全的亂數
        public static float RandomRange(float a1, float a2)
        {
            float value = 0;
            if (!randSeed)
            {
                SetRandomSeed(1024);
            }

            // System.Random is not thread-safe, so draws are serialized on the shared
            // instance. Example: a1 = 2, a2 = 4 and NextDouble 0.25 give 2 + 0.25 * 2 = 2.5;
            // results lie in [a1, a2).
            lock (mNetRandom)
                value = a1 + ((float)mNetRandom.NextDouble() * (a2 - a1));

            return value;
        }

        // 多執行緒安全的亂數
        public static int RandomRange(int a1, int a2)
        {
            int value = 0;
            if (!randSeed)
            {
                SetRandomSeed(1024);
            }

            // Next excludes the upper bound, so RandomRange(0, 3) yields 0, 1 or 2, and it
            // throws ArgumentOutOfRangeException when a1 > a2.
            lock (mNetRandom)
                value = mNetRandom.Next(a1, a2);

            return value;
        }

        /// <summary>
        /// The numeric value is also the atlas row of the digit cells in GeneratorText, so
        /// reordering members changes which row each type reads.
        /// </summary>
        public enum BattleTextType
        {
            PLAYER_DAMAGE = 0,
            ZOMBIE_DAMAGE = 1,
            EXP = 2,
        }

        /// <summary>
        /// Pixel sizes of the atlas and of one digit cell; a cell spans 38/512 ≈ 0.074 of the atlas
        /// width and 42/256 ≈ 0.164 of its height.
        /// </summary>
        private static Vector2 _texSize = new Vector2(512, 256);
        private static Vector2 _numberSize = new Vector2(38, 42);

        /// <summary>
        /// Indexed by BattleTextType: only EXP gets an extra 94x46-pixel word quad, so the zero
        /// entries are never read.
        /// </summary>
        private static float[] _additionWordsWidth = { 0, 0, 94 };
        private static float[] _additionWordsHeight = { 0, 0, 46 };
        private static bool[] _additionWords = { false, false, true };

        // 建立文數字
        public static void GeneratorText(BattleTextType type, GameObject go, string text, float textSize)
        {
            // Quads keep the cell's aspect ratio: with textSize 1 each digit is 38/42 ≈ 0.905 wide
            // and 1 high.
            float ratio = _numberSize.x / _numberSize.y;
            Vector2 size = new Vector2(textSize * ratio, textSize);

            int additionWordCount = _additionWords[(int)type] ? 1 : 0;
            // For EXP with text "25" this gives 3 quads, so 12 vertices, 12 UVs and 18 triangle
            // indices.
            int textCount = text.Length +  additionWordCount;

            Vector2[] uvs = new Vector2[4 * textCount];
            Vector3[] verts = new Vector3[4 * textCount];
            int[] triangle = new int[6 * textCount];

            Vector2 sizeUV = new Vector2(_numberSize.x / _texSize.x, _numberSize.y / _texSize.y);

            // Each quad is centered on this anchor, which starts half the total width right of and
            // half a height above the origin and steps right by one quad width per digit.
            Vector3 leftTop = new Vector3(size.x * textCount, size.y, 0) * 0.5f;
            Quaternion quaternion = Quaternion.identity;

            if (_additionWords[(int)type])
            {
                float addiationRatio = _additionWordsWidth[(int)type] / _additionWordsHeight[(int)type];
                Vector2 addiationSize = new Vector2(addiationRatio * textSize, textSize);

                Vector2 addiationSizeUV = new Vector2(_additionWordsWidth[(int)type] / _texSize.x, _additionWordsHeight[(int)type] / _texSize.y);
                // The word cell sits right of the ten digit cells on row 2, so its UV rectangle
                // runs from (10 cells, 2 rows) to that corner plus its own 94x46 size.
                Vector2 addiationOffsetUV = new Vector2(sizeUV.x * 10, sizeUV.y * 2);
                Vector2 addiationTilingUV = new Vector2(sizeUV.x * 10 + addiationSizeUV.x, sizeUV.y * 2 + addiationSizeUV.y);

                // The word quad goes one word width left of the first digit, and the anchor is
                // restored so digits start where they would without it.
                leftTop.x -= addiationSize.x;

                CreateSequencePlane(verts, uvs, triangle, 0, quaternion, leftTop, addiationSize, addiationOffsetUV, addiationTilingUV);

                leftTop.x += addiationSize.x;
            }

            for (int i = 0; i < text.Length; i++)
            {
                int value = 0;
                // A character that is not a digit, such as a minus sign, leaves value 0 and draws
                // the 0 cell.
                Int32.TryParse(text[i].ToString(), out value);

                // The column is the digit and the row is the type: digit 7 for ZOMBIE_DAMAGE spans
                // U 0.519 to 0.594 and atlas V 0.164 to 0.328, which CreateSequencePlane flips to
                // 0.672 to 0.836.
                Vector2 offsetUV = new Vector2(value * sizeUV.x, sizeUV.y * (int)type);
                Vector2 tilingUV = new Vector2((value + 1) * sizeUV.x, sizeUV.y * ((int)type + 1));

                // Digits follow the optional word quad, so their buffer slot is offset by
                // additionWordCount.
                CreateSequencePlane(verts, uvs, triangle, additionWordCount + i, quaternion, leftTop, size, offsetUV, tilingUV);

                leftTop.x += size.x;
            }

            // Components are added rather than reused, and no material is set here, so the caller
            // supplies one on the MeshRenderer.
            MeshFilter filter = go.AddComponent<MeshFilter>();
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            Mesh mesh = new Mesh();

            // Vertices must be set before triangles, since Unity rejects triangle indices past the
            // current vertex count.
            mesh.vertices = verts;
            mesh.triangles = triangle;
            mesh.uv = uvs;

            filter.sharedMesh = mesh;
        
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        // 建立平面函式
        public enum PlaneAxis
        {
            XY,
            XZ,
        }

        public enum Align
        {
            MIN,
            CENTER,
            MAX,
        }

        public static void GeneratorPlane(GameObject go, Vector2 size, PlaneAxis axis, Align align)
        {
            Vector2[] uvs = new Vector2[4];
            Vector3[] verts = new Vector3[4];
            int[] triangle = new int[6];

            Vector3 anchorPosition = Vector3.zero;
            Quaternion quaternion = Quaternion.identity;

            switch(align)
            {
                case Align.CENTER:
                    anchorPosition = Vector3.zero;
                    break;
                case Align.MIN:
                    // Align shifts only along X: MIN puts the left edge at the local origin and
                    // MAX the right edge, so width 2 gives an anchor of +1 or -1.
                    anchorPosition = new Vector3(size.x * 0.5f, 0, 0);
                    break;
                case Align.MAX:
                    anchorPosition = new Vector3(-size.x * 0.5f, 0, 0);
                    break;
            }

            switch (axis)
            {
                case PlaneAxis.XY:
                    break;
                case PlaneAxis.XZ:
                    // Turning 90 degrees about X lays the XY quad flat in the XZ plane; the anchor
                    // is added after rotating, so the offset stays along X.
                    quaternion = Quaternion.AngleAxis(90, new Vector3(1, 0, 0));
                    break;
            }

            CreatePlane(verts, uvs, triangle, quaternion, anchorPosition, size);

            MeshFilter filter = go.AddComponent<MeshFilter>();
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            Mesh mesh = new Mesh();

            mesh.vertices = verts;
            mesh.triangles = triangle;
            mesh.uv = uvs;

            filter.sharedMesh = mesh;

            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        private static void CreateSequencePlane(Vector3[] vecs, Vector2[] uvs, int[] triangleBuffer, int iPlane, Quaternion rotate, Vector3 anchorPosition, Vector2 planeSize, Vector2 offsetUV, Vector2 tilingUV)
        {
            // Corners go bottom-left, bottom-right, top-right, top-left; both triangles wind
            // clockwise looking along +Z, which Unity draws as front faces.
            int[] triangle = new int[6] { 2, 1, 0, 2, 0, 3 };

            float halfX = planeSize.x * 0.5f;
            float halfZ = planeSize.y * 0.5f;

            // 計算頂點
            vecs[iPlane * 4 + 0] = new Vector3(-halfX, -halfZ, 0);
            vecs[iPlane * 4 + 1] = new Vector3(halfX, -halfZ, 0);
            vecs[iPlane * 4 + 2] = new Vector3(halfX, halfZ, 0);
            vecs[iPlane * 4 + 3] = new Vector3(-halfX, halfZ, 0);

            for (int i = 0; i < 4; i++)
            {
                vecs[i] = rotate * vecs[i];
                vecs[iPlane * 4 + i] += anchorPosition;
            }

            // 建立uv
            uvs[iPlane * 4 + 0] = new Vector2(offsetUV.x, 1 - tilingUV.y);
            // V is 1 minus the atlas coordinate because atlas rows count from the top while V
            // grows upward; offsetUV is the cell's top-left corner and tilingUV its bottom-right.
            uvs[iPlane * 4 + 1] = new Vector2(tilingUV.x, 1 - tilingUV.y);
            uvs[iPlane * 4 + 2] = new Vector2(tilingUV.x, 1 - offsetUV.y);
            uvs[iPlane * 4 + 3] = new Vector2(offsetUV.x, 1 - offsetUV.y);

            // 建立三角型連接
            for (int i = 0; i < 6; i++)
            {
                // Each earlier quad shifts indices by four, so a quad references only its own
                // vertices: quad 2 uses 8 to 11.
                triangleBuffer[iPlane * 6 + i] = iPlane * 4 + triangle[i];
            }
        }

        // 建立面函式
        private static void CreatePlane(Vector3[] vecs, Vector2[] uvs, int[] triangleBuffer, Quaternion rotate, Vector3 anchorPosition, Vector2 planeSize)
        {
            // The 0 to 1 UV range maps the whole texture onto the single quad in slot 0.
            CreateSequencePlane(vecs, uvs, triangleBuffer, 0, rotate, anchorPosition, planeSize, new Vector2(0,0), new Vector2(1, 1));
        }

        public static Transform FindTransform(this Transform target, string name)
        {
            // Depth-first and pre-order: the target itself is checked first, then each child
            // subtree in sibling order; returns the first match or null.
            if (target.name == name)
                return target;


            for (int i = 0; i < target.childCount; ++i)
            {
                Transform finded = FindTransform(target.GetChild(i), name);

                if (finded != null)
                    return finded;
            }

            return null;
        }

        public static float EaseOutCubic(float currentTime, float startValue, float endValue, float totalTime)
        {
            float valueChange = endValue - startValue;

            // Normalized time minus one runs from -1 to 0, so t^3 + 1 rises from 0 to 1, fast at
            // first and slowly at the end.
            currentTime = (currentTime / totalTime) - 1;
            // The curve is scaled by endValue - startValue and offset by startValue, so
            // currentTime 0 gives startValue and totalTime gives endValue.
            return (valueChange * ((currentTime) * currentTime * currentTime + 1)) + startValue;
        }

        // 將某個物體的3D位置轉換到另外一台攝影機底下再讀回世界座標的一個3D位置
        public static Vector3 CameraToCamera
            (Camera fromCamera, Camera toCamera, Vector3 pos)
        {
            // The viewport z is the distance from fromCamera; ViewportToWorldPoint reuses it as
            // distance in front of toCamera, so depth carries over with the screen position.
            Vector3 viewportPoint = fromCamera.WorldToViewportPoint(pos);
            return toCamera.ViewportToWorldPoint(viewportPoint);
        }

        private static int iCallCount = 0;

        private static bool randSeed = false;

        /// <summary>
        /// Shared by both RandomRange overloads; null until SetRandomSeed runs.
        /// </summary>
        private static System.Random mNetRandom = null;

        private static int OriginThreadID = -1;

        public static T FindInParents<T>(GameObject go) where T : Component
        {
            // A null object yields null instead of throwing.
            if (go == null) return null;

            T comp = go.GetComponent<T>();

            if (comp == null)
            {
                // Climbs the parents only until a T is found, so the nearest match wins over those
                // higher up.
                for (Transform t = go.transform.parent; t != null && comp == null; t = t.parent)
                    comp = t.gameObject.GetComponent<T>();
            }

            return comp;
        }
    }
}
