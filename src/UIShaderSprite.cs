/*
 * An NGUI sprite that can swap the material it draws with. ShowShaderSprite builds a material from
 * the shader named via setShader. ShowGray clones the base material and uses a shader named after
 * the base shader plus " Gray". ShowNormal drops the override. The material getter returns the
 * override when one is set. Each switch toggles the parent panel so the panel redraws with the
 * current material.
 */
using UnityEngine;
public class UIShaderSprite : UISprite {
    protected UIPanel panelObj;
    protected Material ShaderMaterial;
    protected string ShaderPath = string.Empty;
 
    public override Material material {
        get 
        {
            Material mt = base.material;
            if(mt == null)
                mt = atlas != null? atlas.spriteMaterial : null;
            if (ShaderMaterial != null)
                return ShaderMaterial;

            return mt;
        }
    }
    private Material getBaseMat()
    {
        Material mt = base.material;
        if (mt == null)
            mt = atlas != null ? atlas.spriteMaterial : null;
        return mt;
    }
    public void setShader(string shader)
    {
        ShaderPath = shader;
    }
    public void ShowShaderSprite()
    {
        // setShader must be called first, because ShaderPath starts empty.
        Material mat = new Material(Shader.Find(ShaderPath));
        // If an override already exists, material returns that override here, so the new material
        // takes its texture from it.
        mat.mainTexture = material.mainTexture;
        // The replaced override is destroyed so repeated switches do not leave orphaned Material
        // objects.
        if (ShaderMaterial != null)
            Destroy(ShaderMaterial);
        ShaderMaterial = mat;
        RefreshPanel(this.gameObject);
    }
    public void ShowNormal()
    {
        if (ShaderMaterial != null)
            Destroy(ShaderMaterial);
        ShaderMaterial = null;
        RefreshPanel(this.gameObject);
    }
    private void RefreshPanel(GameObject go)
    {
        if (panelObj == null)
        {
            // The panel is looked up once and then cached in panelObj.
            panelObj = NGUITools.FindInParents<UIPanel>(go);
        }
        if (panelObj != null)
        {
            // Disabling and re-enabling the panel makes NGUI rebuild its draw calls, so the
            // changed material shows.
            panelObj.enabled = false;
            panelObj.enabled = true;
        }
    }
    public void ShowGray()
    {
        Material mt = getBaseMat();
        if (ShaderMaterial != null)
            Destroy(ShaderMaterial);
        ShaderMaterial =new Material(mt);
        // For example, a base shader named "Unlit/Transparent Colored" is replaced by
        // "Unlit/Transparent Colored Gray". A shader with that exact name must exist.
        ShaderMaterial.shader =Shader.Find( mt.shader.name + " " + "Gray");
        RefreshPanel(this.gameObject);

    }
}
