/*
 * Draws a fading track behind a moving object as a mesh of flat quads on a separate object under
 * Game/Track. Update lays a TrackPace every ONE_STEP units travelled, ages each pace by the frame
 * time and drops it after TotalTime seconds. When anything changed, UpdateVerts turns the paces
 * into quad vertices, uvs and colours, and UpdateGeometry uploads them to the mesh and then
 * empties the buffers. Index arrays are shared across trails by length, each trail gets its own
 * material instance, and OnDestroy releases the mesh, the material and the track object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankTrail : MonoBehaviour
{

    //战舰轨迹

    void Start()
    {
        GameObject trackRoot = GameObject.Find("Game/Track");
        // The mesh is built on this separate object, so the drawn track does not move with the
        // object's transform.
        trackObject = new GameObject("Track" + trackId);
        trackObject.transform.parent = trackRoot.transform;

        list = new List<TrackPace>();

        _transform = transform;
    }

    private const float ONE_STEP = 0.8f;
    private const float WIDTH = 0.8f;
    
    private const float TotalTime = 5f;

    private GameObject trackObject;
    public int trackId;
    // Useful for buttons or similar situations where you want to optimize drawing as much as possible
    [System.NonSerialized][HideInInspector] public bool alwaysOnScreen = false;

    Material mMaterial;
    Texture mTexture;
    Shader mShader;
    int mClipCount = 0;

    Transform mTrans;
    Mesh mMesh;
    MeshFilter mFilter;
    MeshRenderer mRenderer;
    Material mDynamicMat;
    /// <summary>
    /// Static, so every TankTrail instance shares these index buffers.
    /// </summary>
    static List<int[]> mCache = new List<int[]>(maxIndexBufferCache);
    int[] mIndices;
    int mTriangles;
    const int maxIndexBufferCache = 10;

    int mRenderQueue = 3000;

    [System.NonSerialized]
    [HideInInspector]
    public BetterList<Vector3> verts = new BetterList<Vector3>();

    [System.NonSerialized]
    [HideInInspector]
    public BetterList<Vector3> norms = new BetterList<Vector3>();

    [System.NonSerialized]
    [HideInInspector]
    public BetterList<Vector4> tans = new BetterList<Vector4>();

    [System.NonSerialized]
    [HideInInspector]
    public BetterList<Vector2> uvs = new BetterList<Vector2>();

    [System.NonSerialized]
    [HideInInspector]
    public BetterList<Color32> cols = new BetterList<Color32>();

    Vector3 lastPosition;

    Transform _transform;

    bool _isStart;

    public class TrackPace
    {
        public Vector3 position;		//当前轨迹位置
        public Vector3 direction;		//当前方向
        public Vector3 cross;			//当前方向水平切线
        public float time;				//存留时间
    };

    List<TrackPace> list;

    void Update()
    {
        // The first Update takes the current position as the starting point, so no paces are laid
        // for any distance travelled before it.
        if (!_isStart)
        {
            lastPosition = _transform.position;
            _isStart = true;
        }
        bool _bChangeTrail = false;
        

        //按当前位置计算
        float dis = Vector3.Distance(lastPosition, _transform.position);
        
        Vector3 df = (_transform.position - lastPosition).normalized;
        // Only whole steps are laid; e.g. 2.0 units travelled gives cnt 2, with paces at
        // lastPosition and 0.8 further on, and lastPosition moves by 1.6, carrying the remaining
        // 0.4 into later frames.
        int cnt = (int)(dis / ONE_STEP);
        if (cnt > 0)
        {
            for (int i = 0; i < cnt; i++)
            {
                TrackPace newPace = new TrackPace();
                
                newPace.position = lastPosition + df * ONE_STEP * i;
                // Every pace laid this frame takes the object's current facing, not the direction
                // between points; crossing that facing with world up gives the flat sideways
                // vector used for the quad's width.
                newPace.direction = _transform.TransformVector(Vector3.forward);
                newPace.direction = newPace.direction.normalized;

                //计算水平方向向量
                newPace.cross = Vector3.Cross(newPace.direction, Vector3.up);
                newPace.time = TotalTime;
                list.Add(newPace);
            }
            lastPosition = lastPosition + df * ONE_STEP * (cnt);
            _bChangeTrail = true;
        }

        //做时间剔除
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // TrackPace is a class, so changing time here changes the entry stored in the list;
            // the loop runs backwards so that RemoveAt does not shift entries still to be visited.
            TrackPace pace = list[i];
            pace.time = pace.time - Time.deltaTime;
            //并判断要不要剔除
            if (pace.time <= 0)
            {
                list.RemoveAt(i);
                _bChangeTrail = true;
            }
            else if (pace.time <= TotalTime - 3f)
            {
                //渐隐中，每帧更新颜色
                _bChangeTrail = true;
            }
        }

        //外部决定是否更新信息
        if (_bChangeTrail)
        {
            // The mesh is rebuilt when a pace was added or removed, or while any pace is within
            // its last 2 s, because its colour changes every frame then.
            UpdateVerts();
            UpdateGeometry(0);
        }
    }

    public void Clear()
    {
        verts.Clear(); norms.Clear(); tans.Clear(); uvs.Clear(); cols.Clear();
        // With all buffers empty, UpdateGeometry clears the mesh if one exists; the pace list is
        // kept.
        UpdateGeometry(0);
    }

    //更新缓冲区
    void UpdateVerts()
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Each pace becomes a WIDTH by WIDTH quad: p0 and p1 sit on either side of the pace
            // position across the track, and p2 and p3 lie WIDTH further along its direction.
            TrackPace pace = list[i];

            //计算四个点
            Vector3 p0 = pace.position - pace.cross * WIDTH / 2f;
            Vector3 p1 = pace.position + pace.cross * WIDTH / 2f;
            Vector3 p2 = pace.position + pace.cross * WIDTH / 2f + pace.direction * WIDTH;
            Vector3 p3 = pace.position - pace.cross * WIDTH / 2f + pace.direction * WIDTH;

            //逆时针
            verts.Add(p0);
            verts.Add(p1);
            verts.Add(p2);
            verts.Add(p3);

            Vector2 uv0 = new Vector2(0, 0);
            Vector2 uv1 = new Vector2(1, 0);
            Vector2 uv2 = new Vector2(1, 1);
            Vector2 uv3 = new Vector2(0, 1);
            uvs.Add(uv0);
            uvs.Add(uv1);
            uvs.Add(uv2);
            uvs.Add(uv3);

            //计算颜色
            float alphaStart = 1f;
            float alphaEnd = 1f;
            //全部剔除到2秒时
            if (pace.time <= (TotalTime - 3f))
            {
                // e.g. 1 s left gives alphaStart 0.5 and alphaEnd 0.7, so the quad's far edge is a
                // little more opaque; paces with more than 2 s left stay fully opaque.
                alphaStart = pace.time / (TotalTime-3f);
            }
            alphaStart = Mathf.Clamp01(alphaStart);
            alphaEnd = Mathf.Clamp01(alphaStart + 0.2f);
            Color32 c0 = new Color(1f, 1f, 1, alphaStart);
            Color32 c1 = new Color(1f, 1f, 1, alphaStart);
            Color32 c2 = new Color(1f, 1f, 1, alphaEnd);
            Color32 c3 = new Color(1f, 1f, 1, alphaEnd);

            cols.Add(c0);
            cols.Add(c1);
            cols.Add(c2);
            cols.Add(c3);
        }
    }


    /// <summary>
    /// Rebuild the draw call's geometry. Called when the draw call's dimensions, texture, or atlas changes.
    /// </summary>
    public void UpdateGeometry(int widgetCount)
    {
        // Safety check to ensure we get valid values
        int vertexCount = verts.size;

        // Requires whole quads with matching uv and color counts. Otherwise the mesh is cleared
        // below, if a valid quad has been built before.
        if (vertexCount > 0 && vertexCount == uvs.size && vertexCount == cols.size && vertexCount % 4 == 0)
        {

            if (mFilter == null) mFilter = trackObject.GetComponent<MeshFilter>();
            if (mFilter == null) mFilter = trackObject.AddComponent<MeshFilter>();

            // Unity's default 16-bit index format allows at most 65535 vertices; at 65000 or more,
            // the mesh is cleared and an error is logged instead.
            if (verts.size < 65000)
            {
                // Each four-vertex quad needs two triangles, or six indices; e.g. 8 vertices give
                // 12 indices.
                int indexCount = (vertexCount >> 1) * 3;
                // A new index buffer is set only when the quad count changed, the mesh is new, or
                // the mesh is cleared below.
                bool trimmed = (mIndices == null || mIndices.Length != indexCount);

                if (mMesh == null)
                {
                    mMesh = new Mesh();
                    mMesh.hideFlags = HideFlags.DontSave;
                    mMesh.name = (mMaterial != null) ? "[NGUI] " + mMaterial.name : "[NGUI] Mesh";
                    mMesh.MarkDynamic();
                    trimmed = true;
                }

                // setCoords is true when the uvs, colour, normal or tangent backing arrays differ
                // in length from the verts array; then, or when that array passes 65000, the
                // ToArray results are assigned, and otherwise the backing arrays are assigned
                // directly.
                bool setCoords = (uvs.buffer.Length != verts.buffer.Length || cols.buffer.Length != verts.buffer.Length ||
                    (norms.buffer != null && norms.buffer.Length != verts.buffer.Length) ||
                        (tans.buffer != null && tans.buffer.Length != verts.buffer.Length));
                // The triangle count is half the vertex count, two triangles per quad.
                mTriangles = (verts.size >> 1);

                if (setCoords || verts.buffer.Length > 65000)
                {
                    if (setCoords || mMesh.vertexCount != verts.size)
                    {
                        mMesh.Clear();
                        trimmed = true;
                    }

                    mMesh.vertices = verts.ToArray();
                    mMesh.uv = uvs.ToArray();
                    mMesh.colors32 = cols.ToArray();

                    if (norms != null) mMesh.normals = norms.ToArray();
                    if (tans != null) mMesh.tangents = tans.ToArray();
                }
                else
                {
                    if (mMesh.vertexCount != verts.buffer.Length)
                    {
                        mMesh.Clear();
                        trimmed = true;
                    }

                    mMesh.vertices = verts.buffer;
                    mMesh.uv = uvs.buffer;
                    mMesh.colors32 = cols.buffer;

                    if (norms != null) mMesh.normals = norms.buffer;
                    if (tans != null) mMesh.tangents = tans.buffer;
                }

                if (trimmed)
                {
                    mIndices = GenerateCachedIndexBuffer(vertexCount, indexCount);
                    mMesh.triangles = mIndices;
                }

                // Bounds are recalculated unless alwaysOnScreen is set and the backing arrays all
                // match in length.
                if (setCoords || !alwaysOnScreen)
                    mMesh.RecalculateBounds();

                mFilter.mesh = mMesh;
            }
            else
            {
                mTriangles = 0;
                if (mFilter.mesh != null) mFilter.mesh.Clear();
                Debug.LogError("Too many vertices on track: " + verts.size);
            }

            if (mRenderer == null) mRenderer = trackObject.GetComponent<MeshRenderer>();
            if (mRenderer == null) mRenderer = trackObject.AddComponent<MeshRenderer>();
            UpdateMaterials();
        }
        else if (mFilter != null && mFilter.mesh != null)
        {
            mFilter.mesh.Clear();
        }

        // The buffers are emptied after every upload, so UpdateVerts rebuilds all quads from the
        // pace list each time.
        verts.Clear();
        uvs.Clear();
        cols.Clear();
        norms.Clear();
        tans.Clear();
    }

    // Cache the indices. There are likely to be only 1-2 buffers of indices on an average device,
    // so there is no point in re-generating them on every buffer, or clearing them every few frames.
    int[] GenerateCachedIndexBuffer(int vertexCount, int indexCount)
    {
        // A cached array of the same length is reused; every array follows the same quad pattern,
        // so equal length means equal content.
        for (int i = 0, imax = mCache.Count; i < imax; ++i)
        {
            int[] ids = mCache[i];
            if (ids != null && ids.Length == indexCount) return ids;
        }

        int[] rv = new int[indexCount];
        int index = 0;

        // Each quad i..i+3 becomes the triangles (i, i+1, i+2) and (i+2, i+3, i), matching the
        // p0..p3 order in UpdateVerts.
        for (int i = 0; i < vertexCount; i += 4)
        {
            rv[index++] = i;
            rv[index++] = i + 1;
            rv[index++] = i + 2;

            rv[index++] = i + 2;
            rv[index++] = i + 3;
            rv[index++] = i;
        }

        // The oldest cached array is dropped once more than maxIndexBufferCache arrays are held.
        if (mCache.Count > maxIndexBufferCache) mCache.RemoveAt(0);
        mCache.Add(rv);
        return rv;
    }

    /// <summary>
    /// Make sure that we have a dynamic material to work with.
    /// </summary>

    void UpdateMaterials()
    {
        if (mDynamicMat == null)
        {
            // The shared material from AudioClipManager is copied once per trail; later calls only
            // put it back on the renderer if the renderer no longer uses it.
            mDynamicMat = new Material(AudioClipManager.getInstance().mMat);
            mDynamicMat.name = "[Track] " +trackId ;
            mDynamicMat.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
        }

        if (mRenderer.sharedMaterial != mDynamicMat)
            mRenderer.sharedMaterials = new Material[] { mDynamicMat };

       
    }

    void OnDestroy()
    {

        // Destroys the mesh and the material instance created for this trail, and then the track
        // object that holds them.
        NGUITools.DestroyImmediate(mMesh);
        mMesh = null;
        NGUITools.DestroyImmediate(mDynamicMat);
        mDynamicMat = null;
        Destroy(trackObject);
    }
}
