// Drops the red channel of the layer and keeps green and blue; compiled to MinusRed.ps (ps_2_0).
sampler2D input : register(s0);

float4 main(float2 uv : TEXCOORD) : COLOR
{
    return tex2D(input, uv) * float4(0, 1, 1, 1);
}
