// Stand-in for the engine (Unity 4 API, headless): renderers, materials, textures (real PNG
// encoding), sprites, particle systems and the Animator. Nothing is drawn: each keeps what
// the scripts set that a run or a test reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool _enabled = true;
        private Material _sharedMaterial;
        private Material _material;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        // The renderer's own copy of the shared material, made on first use; a material set here
        // is copied too, as the engine does, so renderers given one material don't share it.
        public Material material
        {
            get
            {
                if (_material == null)
                {
                    // The copy keeps the source's name unchanged, whereas Unity appends "
                    // (Instance)" to the name of a renderer's instanced material.
                    _material = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material();
                }
                return _material;
            }
            set
            {
                _sharedMaterial = value;
                _material = null;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        // Host's part: the points set with SetVertexCount/SetPosition.
        public readonly List<Vector3> Positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (Positions.Count < count)
            {
                Positions.Add(Vector3.zero);
            }
            if (Positions.Count > count)
            {
                Positions.RemoveRange(count, Positions.Count - count);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            Positions[index] = position;
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader here, whereas Unity returns null when no shader of that
            // name exists.
            var shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        public Material()
        {
            mainTextureScale = Vector2.one;
            mainTextureOffset = Vector2.zero;
        }

        public Material(Shader shader) : this()
        {
            this.shader = shader;
        }

        public Material(Material source) : this()
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; }

        /// <summary>
        /// The colour is dropped, so nothing can read it back; Unity stores it as a property of the
        /// material.
        /// </summary>
        public void SetColor(string propertyName, Color color)
        {
        }
    }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public abstract int height { get; }
    }

    public sealed class Texture2D : Texture
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] _crcTable;
        private Color[] _pixels;
        private int _width;
        private int _height;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public override int width
        {
            get { return _width; }
        }

        public override int height
        {
            get { return _height; }
        }

        public bool Resize(int width, int height)
        {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
            return true;
        }

        public void SetPixels(Color[] colors)
        {
            // An array shorter than width*height fills only the first pixels, and a longer one is
            // cut; Unity rejects an array smaller than the texture.
            Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length));
        }

        #region PNG

        // An 8-bit RGBA PNG; the texture's row 0 is the bottom of the image.
        public byte[] EncodeToPNG()
        {
            var raw = new byte[_height * (1 + _width * 4)];
            int i = 0;
            for (int y = _height - 1; y >= 0; y--)
            {
                raw[i++] = 0;
                for (int x = 0; x < _width; x++)
                {
                    var c = _pixels[y * _width + x];
                    raw[i++] = ToByte(c.r);
                    raw[i++] = ToByte(c.g);
                    raw[i++] = ToByte(c.b);
                    raw[i++] = ToByte(c.a);
                }
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            var header = new byte[13];
            WriteBigEndian(header, 0, _width);
            WriteBigEndian(header, 4, _height);
            header[8] = 8;
            header[9] = 6;
            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Reads an 8-bit RGBA or RGB PNG without filters (as EncodeToPNG writes it).
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 8)
            {
                return false;
            }
            for (int s = 0; s < Signature.Length; s++)
            {
                if (data[s] != Signature[s])
                {
                    return false;
                }
            }
            int w = 0, h = 0, colorType = 0;
            var idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int length = ReadBigEndian(data, pos);
                var type = Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    w = ReadBigEndian(data, pos + 8);
                    h = ReadBigEndian(data, pos + 12);
                    colorType = data[pos + 17];
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, pos + 8, length);
                }
                pos += 12 + length;
            }
            int channels = colorType == 6 ? 4 : (colorType == 2 ? 3 : 0);
            if (channels == 0 || w <= 0 || h <= 0)
            {
                return false;
            }
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                z.CopyTo(raw);
            }
            var bytes = raw.ToArray();
            int stride = 1 + w * channels;
            if (bytes.Length < stride * h)
            {
                return false;
            }
            Resize(w, h);
            for (int row = 0; row < h; row++)
            {
                if (bytes[row * stride] != 0)
                {
                    return false;
                }
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int p = row * stride + 1 + x * channels;
                    float a = channels == 4 ? bytes[p + 3] / 255f : 1f;
                    _pixels[y * w + x] = new Color(bytes[p] / 255f, bytes[p + 1] / 255f, bytes[p + 2] / 255f, a);
                }
            }
            return true;
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static int ReadBigEndian(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }

        private static void WriteChunk(Stream stream, string type, byte[] body)
        {
            var head = new byte[8];
            WriteBigEndian(head, 0, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            stream.Write(head, 0, 8);
            stream.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), body, 0, body.Length) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            WriteBigEndian(tail, 0, (int)crc);
            stream.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte[] buffer, int offset, int count)
        {
            if (_crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                _crcTable = table;
            }
            for (int i = offset; i < offset + count; i++)
            {
                crc = _crcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        #endregion
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                var center = new Vector3(size.x * (0.5f - pivot.x / rect.width), size.y * (0.5f - pivot.y / rect.height), 0f);
                return new Bounds(center, size);
            }
        }

        // pivot is relative (0..1) as the engine takes it; pivot here is kept in pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            var sprite = new Sprite();
            sprite.name = texture.name;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;

        /// <summary>
        /// Play and Stop do nothing here; in Unity they start and stop emission and change the
        /// system's playing state.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// These setters discard their values, whereas Unity passes them to the animator
        /// controller's parameters, which drive its state transitions.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }
    }
}
