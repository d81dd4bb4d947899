// Stands in for JSONObject (early version: list and keys are ArrayList; str keeps the raw text between the quotes, unescaped but for \" and \\).
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public ArrayList list;
	public ArrayList keys;
	public string str;
	public float n;
	public bool b;

	public JSONObject() {
	}

	public JSONObject(Type t) {
		type = t;
		if(t == Type.OBJECT || t == Type.ARRAY) list = new ArrayList();
		if(t == Type.OBJECT) keys = new ArrayList();
	}

	public JSONObject(string text) {
		int i = 0;
		Skip(text, ref i);
		if(i == text.Length) return;
		Parse(text, ref i, this);
		Skip(text, ref i);
		if(i != text.Length) throw new FormatException("JSON: text after the value at " + i);
	}

	static void Skip(string s, ref int i) {
		while(i < s.Length && char.IsWhiteSpace(s[i])) i++;
	}

	static char Next(string s, ref int i) {
		Skip(s, ref i);
		if(i >= s.Length) throw new FormatException("JSON: unexpected end");
		return s[i];
	}

	// Raw text up to the closing quote; a backslash keeps the next character as it is, and is dropped before a quote
	// or a backslash (a string holding JSON text, as farm/get's horse_comment).
	static string ReadString(string s, ref int i) {
		int start = ++i;
		while(i < s.Length && s[i] != '"') i += s[i] == '\\' ? 2 : 1;
		if(i >= s.Length) throw new FormatException("JSON: unterminated string");
		return s.Substring(start, i++ - start).Replace("\\\"", "\"").Replace("\\\\", "\\");
	}

	static void Parse(string s, ref int i, JSONObject o) {
		char c = Next(s, ref i);
		if(c == '{' || c == '[') {
			o.type = c == '{' ? Type.OBJECT : Type.ARRAY;
			o.list = new ArrayList();
			if(c == '{') o.keys = new ArrayList();
			char end = c == '{' ? '}' : ']';
			i++;
			if(Next(s, ref i) == end) { i++; return; }
			while(true) {
				if(c == '{') {
					if(Next(s, ref i) != '"') throw new FormatException("JSON: key expected at " + i);
					o.keys.Add(ReadString(s, ref i));
					if(Next(s, ref i) != ':') throw new FormatException("JSON: ':' expected at " + i);
					i++;
				}
				JSONObject v = new JSONObject();
				Parse(s, ref i, v);
				o.list.Add(v);
				char d = Next(s, ref i);
				i++;
				if(d == end) return;
				if(d != ',') throw new FormatException("JSON: ',' expected at " + (i - 1));
			}
		}
		if(c == '"') {
			o.type = Type.STRING;
			o.str = ReadString(s, ref i);
			return;
		}
		int st = i;
		while(i < s.Length && ",]} \t\r\n".IndexOf(s[i]) < 0) i++;
		string w = s.Substring(st, i - st);
		if(w == "true" || w == "false") {
			o.type = Type.BOOL;
			o.b = w == "true";
		} else if(w == "null") {
			o.type = Type.NULL;
		} else {
			o.type = Type.NUMBER;
			o.n = float.Parse(w, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}

	public void AddField(string name, JSONObject obj) {
		if(type == Type.NULL) type = Type.OBJECT;
		if(list == null) list = new ArrayList();
		if(keys == null) keys = new ArrayList();
		keys.Add(name);
		list.Add(obj);
	}

	public void AddField(string name, string val) {
		AddField(name, new JSONObject { type = Type.STRING, str = val });
	}

	public void AddField(string name, float val) {
		AddField(name, new JSONObject { type = Type.NUMBER, n = val });
	}

	public void AddField(string name, int val) {
		AddField(name, (float)val);
	}

	public void AddField(string name, bool val) {
		AddField(name, new JSONObject { type = Type.BOOL, b = val });
	}

	public JSONObject GetField(string name) {
		if(keys != null) {
			int k = keys.IndexOf(name);
			if(k >= 0) return (JSONObject)list[k];
		}
		return null;
	}

	public bool HasField(string name) {
		return GetField(name) != null;
	}

	public JSONObject this[int index] {
		get { return (JSONObject)list[index]; }
	}

	public JSONObject this[string name] {
		get { return GetField(name); }
	}

	public string print() {
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb) {
		switch(type) {
		case Type.STRING: sb.Append('"').Append(str).Append('"'); break;
		case Type.NUMBER: sb.Append(n.ToString(CultureInfo.InvariantCulture)); break;
		case Type.BOOL: sb.Append(b ? "true" : "false"); break;
		case Type.NULL: sb.Append("null"); break;
		default:
			sb.Append(type == Type.OBJECT ? '{' : '[');
			for(int i = 0; i < list.Count; i++) {
				if(i > 0) sb.Append(',');
				if(type == Type.OBJECT) sb.Append('"').Append(keys[i]).Append("\":");
				((JSONObject)list[i]).Print(sb);
			}
			sb.Append(type == Type.OBJECT ? '}' : ']');
			break;
		}
	}

	public override string ToString() {
		return print();
	}

	public static implicit operator bool(JSONObject o) {
		return (object)o != null;
	}
}
