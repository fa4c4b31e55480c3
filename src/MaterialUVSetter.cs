/*
 * Remaps this object's mesh UVs once so it shows one cell of a TileCountX by TileCountY sprite
 * sheet, then removes this component. Start shrinks the UVs to a single cell; SetUV shifts them to
 * SpriteIndex, counted row by row from the top-left.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialUVSetter : MonoBehaviour
{
    public int TileCountX = 5;
    public int TileCountY = 5;
    public int SpriteIndex;
    private Mesh mMeshOfFilter;
    private Vector2[] mUVs;
    private Vector2[] mOriginalUVs;
    private Vector2 OffsetOfTile;  // UV 맵핑 그리드를 0 ~ 1 기준에서 그리드로 변경시 간격.

    private void Start()
    {
        OffsetOfTile = new UnityEngine.Vector2(1.0f / TileCountX, 1.0f / TileCountY);

        mMeshOfFilter = GetComponent<MeshFilter>().mesh;
        mOriginalUVs = new Vector2[mMeshOfFilter.uv.Length];
        mMeshOfFilter.uv.CopyTo(mOriginalUVs, 0);

        for (int i = 0; i < mMeshOfFilter.uv.Length; i++)
        {
            mOriginalUVs[i] = new Vector2(mMeshOfFilter.uv[i].x / TileCountX, mMeshOfFilter.uv[i].y / TileCountY);
        }

        mUVs = new Vector2[mMeshOfFilter.uv.Length];

        SetUV();

        // Only this component is removed; the remapped UVs stay on the mesh.
        Destroy(this);
    }

    private void SetUV()
    {
        // 원본 메쉬의 UV 감소 연산.
        int indexOneRowDown = SpriteIndex + TileCountX;

        float x = (indexOneRowDown % TileCountX) * OffsetOfTile.x;
        float y = 1 - ((indexOneRowDown / TileCountX) * OffsetOfTile.y);

        for (int i = 0; i < mMeshOfFilter.uv.Length; i++)
        {
            mUVs[i].x = mOriginalUVs[i].x + x;
            mUVs[i].y = mOriginalUVs[i].y + y;
        }

        mMeshOfFilter.uv = mUVs;
    }
}
