// Stand-in for the UniGif decoder: reads the GIF's screen size, loop count and each frame's delay from its blocks; frames are blank textures of that size (pixels are not decoded, nothing is drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class UniGif
{
    public class GifTexture
    {
        public Texture2D m_texture2d;
        public float m_delaySec;
        public GifTexture(Texture2D texture2d, float delaySec) { m_texture2d = texture2d; m_delaySec = delaySec; }
    }

    /// <summary>
    /// filterMode and wrapMode are ignored in this stub, whereas the UniGif library applies them to
    /// each frame texture it creates.
    /// </summary>
    public static IEnumerator GetTextureListCoroutine(byte[] bytes, Action<List<GifTexture>, int, int, int> callback,
        FilterMode filterMode = FilterMode.Bilinear, TextureWrapMode wrapMode = TextureWrapMode.Clamp, bool debugLog = false)
    {
        List<GifTexture> frames = null;
        int loop = -1, width = 0, height = 0;
        try { frames = Read(bytes, out loop, out width, out height); }
        catch (Exception e) { if (debugLog) Debug.LogError("UniGif: " + e.Message); frames = null; }
        yield return null;
        callback?.Invoke(frames, loop, width, height);
    }

    static List<GifTexture> Read(byte[] b, out int loop, out int width, out int height)
    {
        loop = -1; width = height = 0;
        if (b == null || b.Length < 13 || b[0] != 'G' || b[1] != 'I' || b[2] != 'F') return null;
        width = b[6] | b[7] << 8;
        height = b[8] | b[9] << 8;
        int i = 13;
        if ((b[10] & 0x80) != 0) i += 3 << ((b[10] & 7) + 1);
        var frames = new List<GifTexture>();
        float delay = 0.1f;
        while (i < b.Length && b[i] != 0x3B)
        {
            if (b[i] == 0x21)
            {
                byte label = b[i + 1];
                if (label == 0xF9) { int cs = b[i + 4] | b[i + 5] << 8; delay = cs > 0 ? cs / 100f : 0.1f; }
                if (label == 0xFF && i + 16 < b.Length && b[i + 2] == 11 && b[i + 14] == 3 && b[i + 15] == 1) loop = b[i + 16] | b[i + 17] << 8;
                i = SkipSubBlocks(b, i + 2);
            }
            else if (b[i] == 0x2C)
            {
                byte flags = b[i + 9];
                i += 10;
                if ((flags & 0x80) != 0) i += 3 << ((flags & 7) + 1);
                i = SkipSubBlocks(b, i + 1);
                frames.Add(new GifTexture(new Texture2D(width, height), delay));
                delay = 0.1f;
            }
            else throw new FormatException("unknown GIF block 0x" + b[i].ToString("X2"));
        }
        return frames.Count > 0 ? frames : null;
    }

    static int SkipSubBlocks(byte[] b, int i)
    {
        while (i < b.Length && b[i] != 0) i += b[i] + 1;
        return i + 1;
    }
}
