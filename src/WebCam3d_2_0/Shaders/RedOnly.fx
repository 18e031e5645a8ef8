// Keeps the red channel of the layer and drops green and blue; compiled to RedOnly.ps (ps_2_0).
sampler2D input : register(s0);

float4 main(float2 uv : TEXCOORD) : COLOR
{
    return tex2D(input, uv) * float4(1, 0, 0, 1);
}
