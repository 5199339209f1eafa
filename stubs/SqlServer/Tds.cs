// TDS wire pieces: a little-endian reader and writer, TYPE_INFO and the value encodings (MS-TDS 2.2.5).
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class TdsReader(byte[] data, int pos = 0)
{
    public int Pos = pos;
    public bool More => Pos < data.Length;
    public byte Peek => data[Pos];
    public byte U8() => data[Pos++];
    public ushort U16() { var v = BitConverter.ToUInt16(data, Pos); Pos += 2; return v; }
    public uint U32() { var v = BitConverter.ToUInt32(data, Pos); Pos += 4; return v; }
    public ulong U64() { var v = BitConverter.ToUInt64(data, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var b = data.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string UStr(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => UStr(U8());
}

sealed class TdsWriter : BinaryWriter
{
    public TdsWriter() : base(new MemoryStream(), Encoding.Unicode) { }
    public MemoryStream Mem => (MemoryStream)BaseStream;
    public void U8(int v) => Write((byte)v);
    public void U16(int v) => Write((ushort)v);
    public void BVarChar(string s) { U8(s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Write(Encoding.Unicode.GetBytes(s)); }
    // A token whose body starts with a USHORT length (ENVCHANGE, LOGINACK, ERROR).
    public void LenToken(byte token, Action<TdsWriter> body)
    {
        var t = new TdsWriter();
        body(t);
        U8(token); U16((int)t.Mem.Length); Write(t.Mem.ToArray());
    }
}

sealed class TypeInfo
{
    // The types SqlClient sends and the stand-in returns. BYTELEN:
    public const byte GUID = 0x24, INTN = 0x26, BITN = 0x68, DECIMALN = 0x6A, NUMERICN = 0x6C, FLTN = 0x6D, MONEYN = 0x6E, DATETIMN = 0x6F;
    // USHORTLEN (0xFFFF = PLP, the (max) types):
    public const byte BIGVARBIN = 0xA5, BIGVARCHR = 0xA7, BIGBINARY = 0xAD, BIGCHAR = 0xAF, NVARCHAR = 0xE7, NCHAR = 0xEF;
    // LONGLEN:
    public const byte IMAGE = 0x22, TEXT = 0x23, NTEXT = 0x63;

    public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    public static readonly Encoding Ansi;
    static TypeInfo()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // varchar text is always read and written in code page 1252, whatever collation a
        // parameter carries, where SQL Server uses the code page of that collation.
        Ansi = Encoding.GetEncoding(1252);
    }

    public byte Type;
    public int MaxLen;          // bytes; 0xFFFF for PLP (max) types
    public byte Prec, Scale;
    public byte[] Collation = DefaultCollation;

    public TypeInfo(byte type, int maxLen = 0, byte prec = 0, byte scale = 0) { Type = type; MaxLen = maxLen; Prec = prec; Scale = scale; }

    bool HasCollation => Type is BIGVARCHR or BIGCHAR or NVARCHAR or NCHAR or TEXT or NTEXT;
    public bool IsLong => Type is TEXT or NTEXT or IMAGE;
    bool IsUShortLen => Type is BIGVARBIN or BIGVARCHR or BIGBINARY or BIGCHAR or NVARCHAR or NCHAR;
    bool IsPlp => IsUShortLen && MaxLen == 0xFFFF;

    public static TypeInfo Read(TdsReader r)
    {
        var t = new TypeInfo(r.U8());
        t.MaxLen = t.IsUShortLen ? r.U16() : t.IsLong ? (int)r.U32() : r.U8();
        if (t.Type is DECIMALN or NUMERICN) { t.Prec = r.U8(); t.Scale = r.U8(); }
        if (t.HasCollation) t.Collation = r.Bytes(5);
        // Any type outside these, such as SQL Server's date and time types, is refused with
        // NotSupportedException, though SQL Server accepts it.
        if (t.Type is not (GUID or INTN or BITN or DECIMALN or NUMERICN or FLTN or MONEYN or DATETIMN) && !t.IsUShortLen && !t.IsLong)
            throw new NotSupportedException($"TDS type 0x{t.Type:X2}");
        return t;
    }

    public void Write(TdsWriter w)
    {
        w.U8(Type);
        if (IsUShortLen) w.U16(MaxLen); else if (IsLong) w.Write(MaxLen); else w.U8(MaxLen);
        if (Type is DECIMALN or NUMERICN) { w.U8(Prec); w.U8(Scale); }
        if (HasCollation) w.Write(Collation);
    }

    // The caller's declared type, as sent back in RETURNVALUE (text types as their varchar forms).
    public TypeInfo ForReturn()
    {
        var t = new TypeInfo(Type, MaxLen, Prec, Scale) { Collation = Collation };
        if (Type is TEXT or NTEXT or IMAGE) { t.Type = Type == TEXT ? BIGVARCHR : Type == NTEXT ? NVARCHAR : BIGVARBIN; t.MaxLen = 8000; }
        if (t.Type is DECIMALN or NUMERICN) { if (t.Prec == 0) t.Prec = 38; t.MaxLen = 17; }
        if (t.MaxLen == 0) t.MaxLen = t.Type switch { INTN => 4, BITN => 1, GUID => 16, FLTN or MONEYN or DATETIMN => 8, _ => 8000 };
        return t;
    }

    static readonly DateTime Base = new(1900, 1, 1);

    // Reads a value in this type (RPC parameter form) as a CLR value, DBNull for NULL.
    public object ReadValue(TdsReader r)
    {
        int len;
        if (IsPlp) return ReadPlp(r);
        if (IsUShortLen) { len = r.U16(); if (len == 0xFFFF) return DBNull.Value; }
        else if (IsLong) { uint l = r.U32(); if (l == 0xFFFFFFFF) return DBNull.Value; len = (int)l; }
        else { len = r.U8(); if (len == 0) return DBNull.Value; }
        return Decode(r.Bytes(len));
    }

    object ReadPlp(TdsReader r)
    {
        ulong total = r.U64();
        if (total == ulong.MaxValue) return DBNull.Value;
        var ms = new MemoryStream();
        for (uint n; (n = r.U32()) != 0;) ms.Write(r.Bytes((int)n));
        return Decode(ms.ToArray());
    }

    object Decode(byte[] b)
    {
        switch (Type)
        {
            case INTN:
                return b.Length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
            case BITN: return b[0] != 0;
            case FLTN: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case MONEYN:
                long m = b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                return m / 10000m;
            case DATETIMN:
                if (b.Length == 4) return Base.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                return Base.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
            case DECIMALN: case NUMERICN:
                var mag = new BigInteger(b.AsSpan(1), isUnsigned: true);
                var d = (decimal)mag / (decimal)BigInteger.Pow(10, Scale);
                return b[0] == 1 ? d : -d;
            case GUID: return new Guid(b).ToString();
            case NVARCHAR: case NCHAR: case NTEXT: return Encoding.Unicode.GetString(b);
            case BIGVARCHR: case BIGCHAR: case TEXT: return Ansi.GetString(b);
            default: return b; // binary types
        }
    }

    // Writes a value (any CLR value, converted to this type) in ROW / RETURNVALUE form.
    public void WriteValue(TdsWriter w, object v)
    {
        var ic = CultureInfo.InvariantCulture;
        bool isNull = v is null or DBNull;
        if (IsLong)
        {
            if (isNull) { w.U8(0); return; }
            var data = Bytes(v);
            // The text pointer and timestamp are zero bytes rather than the real ones SQL Server
            // sends.
            w.U8(16); w.Write(new byte[16]); w.Write(new byte[8]); // text pointer, timestamp
            w.Write(data.Length); w.Write(data);
            return;
        }
        if (IsUShortLen)
        {
            if (IsPlp)
            {
                if (isNull) { w.Write(ulong.MaxValue); return; }
                var d = Bytes(v);
                w.Write((ulong)d.Length);
                if (d.Length > 0) { w.Write(d.Length); w.Write(d); }
                w.Write(0);
                return;
            }
            if (isNull) { w.U16(0xFFFF); return; }
            var data = Bytes(v);
            if (data.Length > MaxLen) data = data[..(Type is NVARCHAR or NCHAR ? MaxLen & ~1 : MaxLen)];
            w.U16(data.Length); w.Write(data);
            return;
        }
        if (isNull) { w.U8(0); return; }
        switch (Type)
        {
            case INTN:
                w.U8(MaxLen);
                if (v is bool bv) v = bv ? 1 : 0;
                if (MaxLen == 1) w.Write(Convert.ToByte(v, ic));
                else if (MaxLen == 2) w.Write(Convert.ToInt16(v, ic));
                else if (MaxLen == 4) w.Write(Convert.ToInt32(v, ic));
                else w.Write(Convert.ToInt64(v, ic));
                break;
            case BITN: w.U8(1); w.U8(ToBool(v) ? 1 : 0); break;
            case FLTN:
                w.U8(MaxLen);
                if (MaxLen == 4) w.Write(Convert.ToSingle(v, ic)); else w.Write(Convert.ToDouble(v, ic));
                break;
            case MONEYN:
                long m = (long)Math.Round(Convert.ToDecimal(v, ic) * 10000m);
                w.U8(MaxLen);
                if (MaxLen == 4) w.Write((int)m); else { w.Write((int)(m >> 32)); w.Write((uint)m); }
                break;
            case DATETIMN:
                var dt = v is DateTime x ? x : Convert.ToDateTime(v, ic);
                int days = (int)Math.Floor((dt - Base).TotalDays);
                w.U8(MaxLen);
                if (MaxLen == 4) { w.U16(days); w.U16((int)Math.Round(dt.TimeOfDay.TotalMinutes)); break; }
                long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write(days); w.Write((uint)ticks);
                break;
            case DECIMALN: case NUMERICN:
                // A decimal cannot hold more than 28 places, so values are rounded to at most 28
                // places, though SQL Server keeps a scale of up to 38.
                var dec = Math.Round(Convert.ToDecimal(v, ic), Math.Min((int)Scale, 28), MidpointRounding.AwayFromZero);
                var bits = decimal.GetBits(dec);
                int sc = (bits[3] >> 16) & 0xFF;
                var mant = new BigInteger(new ReadOnlySpan<byte>(MantissaBytes(bits)), isUnsigned: true) * BigInteger.Pow(10, Scale - sc);
                var mb = mant.ToByteArray(isUnsigned: true);
                w.U8(17); w.U8(dec < 0 ? 0 : 1);
                w.Write(mb); w.Write(new byte[16 - mb.Length]);
                break;
            case GUID: w.U8(16); w.Write((v is Guid g ? g : Guid.Parse(Convert.ToString(v, ic))).ToByteArray()); break;
            default: throw new NotSupportedException($"TDS type 0x{Type:X2}");
        }
    }

    /// <summary>
    /// A string other than 1 or true gives false here, where SQL Server turns 'false' and '0' into
    /// 0 and rejects other text.
    /// </summary>
    static bool ToBool(object v) => v switch
    {
        bool b => b, string s => s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase),
        byte[] a => a.Any(x => x != 0), _ => Convert.ToDecimal(v, CultureInfo.InvariantCulture) != 0
    };

    static byte[] MantissaBytes(int[] bits)
    {
        var b = new byte[12];
        for (int i = 0; i < 3; i++) BitConverter.GetBytes(bits[i]).CopyTo(b, i * 4);
        return b;
    }

    // A string or binary value as the bytes of this type.
    byte[] Bytes(object v)
    {
        bool unicode = Type is NVARCHAR or NCHAR or NTEXT;
        bool binary = Type is BIGVARBIN or BIGBINARY or IMAGE;
        if (binary) return v is byte[] a ? a : Encoding.UTF8.GetBytes(Text(v));
        return (unicode ? Encoding.Unicode : Ansi).GetBytes(Text(v));
    }

    /// <summary>
    /// A date and time becomes text in ISO form here, where SQL Server's default conversion of
    /// datetime to varchar gives a different format.
    /// </summary>
    static string Text(object v) => v switch
    {
        byte[] a => Encoding.UTF8.GetString(a),
        DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };
}
