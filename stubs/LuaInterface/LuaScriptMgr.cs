// Stand-in for uLua's LuaScriptMgr: the Lua state of the game, class registration for the wraps and
// the stack helpers they call, handing on to the native Lua 5.4 of KeraLua.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;
using UnityEngine;
using LuaFunction = LuaInterface.LuaFunction;

public class LuaScriptMgr
{
	public static LuaScriptMgr Instance { get; private set; }

	// Folder that holds the "Lua/" folder of scripts; LuaInterface.LuaUtil.DataPath once it exists.
	internal static string DataPath
	{
		get { return LuaInterface.LuaUtil.DataPath; }
	}

	internal LuaState lua;

	// Every LuaCSFunction is entered through the one trampoline, its index in functions as upvalue.
	static readonly KeraLua.LuaFunction trampoline = Trampoline;
	static List<LuaCSFunction> functions = new List<LuaCSFunction>();
	static Dictionary<LuaCSFunction, int> functionIndex = new Dictionary<LuaCSFunction, int>();
	internal static readonly IntPtr ErrorMark = new IntPtr(1);

	// Objects pushed to Lua, by the handle their userdata holds.
	static Dictionary<int, object> objects = new Dictionary<int, object>();
	static Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
	static int lastHandle;

	public LuaScriptMgr()
	{
		Instance = this;
		lua = new LuaState();
		LuaBinder.Bind(lua.L.Handle);
	}

	public void Start()
	{
		lua.L.GetGlobal("package");
		lua.L.PushString(DataPath + "Lua/?.lua");
		lua.L.SetField(-2, "path");
		lua.L.Pop(1);
	}

	// The delegate factory's table goes with the state: the next state's binder fills it again.
	public void Destroy()
	{
		Instance = null;
		DelegateFactory.Clear();
		lua.L.Close();
	}

	public object[] DoFile(string fileName)
	{
		int top = lua.L.GetTop();
		lua.L.RawGetInteger(LuaRegistry.Index, lua.traceback);
		return Run(lua.L.LoadFile(DataPath + "Lua/" + fileName.Replace('.', '/') + ".lua"), top);
	}

	public object[] DoString(string chunk)
	{
		int top = lua.L.GetTop();
		lua.L.RawGetInteger(LuaRegistry.Index, lua.traceback);
		return Run(lua.L.LoadString(chunk, "chunk"), top);
	}

	object[] Run(LuaStatus loaded, int top)
	{
		if (loaded != LuaStatus.OK)
		{
			OnError(lua.L);
		}
		if (loaded != LuaStatus.OK || !LuaFunction.PCall(lua.L, top, 0))
		{
			string error = lua.L.ToString(-1, false);
			lua.L.SetTop(top);
			throw new LuaException(error);
		}
		object[] results = LuaFunction.PopValues(lua.L, top);
		lua.L.SetTop(top);
		return results;
	}

	// A Lua error that reaches C# is logged and shown through LuaErrorView.
	internal static void OnError(Lua l)
	{
		string error = l.ToString(-1, false);
		Debug.LogError(error);
		LuaErrorView view = LuaErrorView.getInstance();
		if (view != null)
		{
			view.notifyLuaError(error);
		}
	}

	public void LuaGC()
	{
		lua.L.GarbageCollector(KeraLua.LuaGC.Collect, 0);
	}

	public LuaFunction GetLuaFunction(string name)
	{
		int r = Find(name, LuaType.Function);
		return r == 0 ? null : new LuaFunction(r, lua);
	}

	public LuaTable GetLuaTable(string name)
	{
		int r = Find(name, LuaType.Table);
		return r == 0 ? null : new LuaTable(r, lua);
	}

	// Looks up a dotted name from the globals, in a protected call.
	int Find(string name, LuaType type)
	{
		Lua l = lua.L;
		int top = l.GetTop();
		l.RawGetInteger(LuaRegistry.Index, lua.find);
		l.PushString(name);
		int r = 0;
		if (l.PCall(1, 1, 0) == LuaStatus.OK && l.Type(-1) == type)
		{
			r = lua.Ref(l, -1);
		}
		l.SetTop(top);
		return r;
	}

	static int Trampoline(IntPtr L)
	{
		Lua l = Lua.FromIntPtr(L);
		try
		{
			return functions[(int)l.ToInteger(Lua.UpValueIndex(1))](L);
		}
		catch (Exception e)
		{
			// The Lua-side wrapper raises the message with error().
			l.PushLightUserData(ErrorMark);
			l.PushString(e is LuaException ? e.Message : e.ToString());
			return 2;
		}
	}

	internal static void PushCSFunction(Lua l, LuaCSFunction func)
	{
		int index;
		if (!functionIndex.TryGetValue(func, out index))
		{
			index = functions.Count;
			functions.Add(func);
			functionIndex[func] = index;
		}
		l.PushInteger(index);
		l.PushCClosure(trampoline, 1);
	}

	// __gc of every userdata: forgets the object behind it.
	internal static int Collect(IntPtr L)
	{
		int handle = Marshal.ReadInt32(Lua.FromIntPtr(L).ToUserData(1));
		object o;
		int last;
		if (objects.Remove(handle, out o) && handles.TryGetValue(o, out last) && last == handle)
		{
			handles.Remove(o);
		}
		return 0;
	}

	// __index and __len of a pushed .NET array: its elements from 1, numbers as Lua numbers, and nil
	// outside it.
	internal static int ArrayIndex(IntPtr L)
	{
		Lua l = Lua.FromIntPtr(L);
		Array a = (Array)GetLuaObject(L, 1);
		long i = l.IsInteger(2) ? l.ToInteger(2) : 0;
		object v = i < 1 || i > a.Length ? null : a.GetValue(i - 1);
		if (v is float || v is double)
		{
			PushVarObject(L, Convert.ToDouble(v));
		}
		else if (v != null && v.GetType().IsPrimitive && !(v is bool) && !(v is char))
		{
			l.PushInteger(Convert.ToInt64(v));
		}
		else
		{
			PushVarObject(L, v);
		}
		return 1;
	}

	internal static int ArrayLength(IntPtr L)
	{
		Lua.FromIntPtr(L).PushInteger(((Array)GetLuaObject(L, 1)).Length);
		return 1;
	}

	public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs)
	{
		RegisterLib(L, libName, t, regs, new LuaField[0], null);
	}

	public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
	{
		Lua l = Lua.FromIntPtr(L);
		LuaState s = Instance.lua;
		l.RawGetInteger(LuaRegistry.Index, s.reglib);
		l.PushString(libName);
		l.NewTable();
		foreach (LuaMethod m in regs)
		{
			PushCSFunction(l, m.func);
			l.SetField(-2, m.name);
		}
		s.classes[t] = s.Ref(l, -1);
		l.NewTable();
		l.NewTable();
		foreach (LuaField f in fields)
		{
			PushCSFunction(l, f.getter);
			l.SetField(-3, f.name);
			if (f.setter != null)
			{
				PushCSFunction(l, f.setter);
				l.SetField(-2, f.name);
			}
		}
		if (!PushClass(l, s, baseType))
		{
			l.PushNil();
		}
		if (l.PCall(5, 0, 0) != LuaStatus.OK)
		{
			throw new LuaException(l.ToString(-1, false));
		}
	}

	// Pushes the class table of t's nearest registered type, if any.
	static bool PushClass(Lua l, LuaState s, Type t)
	{
		int r = 0;
		while (t != null && !s.classes.TryGetValue(t, out r))
		{
			t = t.BaseType;
		}
		if (t != null)
		{
			l.RawGetInteger(LuaRegistry.Index, r);
		}
		return t != null;
	}

	public static void CheckArgsCount(IntPtr L, int count)
	{
		int n = LuaDLL.lua_gettop(L);
		if (n != count)
		{
			LuaDLL.luaL_error(L, string.Format("no overload for method takes '{0}' arguments", n));
		}
	}

	public static bool CheckTypes(IntPtr L, int begin, Type t0)
	{
		if (t0 == typeof(string))
		{
			return LuaDLL.lua_type(L, begin) == LuaTypes.LUA_TSTRING;
		}
		return t0.IsInstanceOfType(GetLuaObject(L, begin));
	}

	static void TypeError(IntPtr L, int pos, string expected)
	{
		LuaDLL.luaL_error(L, string.Format("{0} expected at {1}, got {2}", expected, pos, Lua.FromIntPtr(L).TypeName(pos)));
	}

	public static double GetNumber(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		if (!l.IsNumber(pos))
		{
			TypeError(L, pos, "number");
		}
		return l.ToNumber(pos);
	}

	public static bool GetBoolean(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		if (!l.IsBoolean(pos))
		{
			TypeError(L, pos, "boolean");
		}
		return l.ToBoolean(pos);
	}

	public static string GetString(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		if (!l.IsStringOrNumber(pos) && !l.IsNoneOrNil(pos))
		{
			TypeError(L, pos, "string");
		}
		return l.ToString(pos, false);
	}

	public static string GetLuaString(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.IsStringOrNumber(pos))
		{
			return l.ToString(pos, false);
		}
		object o = GetVarObject(L, pos);
		return o == null ? null : o.ToString();
	}

	public static object GetLuaObject(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		object o = null;
		// Userdata of this runtime hold a 4-byte handle; the io library's file handles are larger.
		if (l.Type(pos) == LuaType.UserData && l.RawLen(pos) == 4)
		{
			objects.TryGetValue(Marshal.ReadInt32(l.ToUserData(pos)), out o);
		}
		return o;
	}

	public static object GetNetObjectSelf(IntPtr L, int pos, string typeName)
	{
		object o = GetLuaObject(L, pos);
		if (o == null)
		{
			TypeError(L, pos, typeName);
		}
		return o;
	}

	public static object GetUnityObjectSelf(IntPtr L, int pos, string typeName)
	{
		UnityEngine.Object o = GetLuaObject(L, pos) as UnityEngine.Object;
		if (o == null)
		{
			TypeError(L, pos, typeName);
		}
		return o;
	}

	// A Lua function asked for as a delegate type is made into one by the delegate factory, and a
	// Lua number asked for as an enum is that enum's value.
	public static object GetNetObject(IntPtr L, int pos, Type t)
	{
		if (t.IsEnum && Lua.FromIntPtr(L).Type(pos) == LuaType.Number)
		{
			return Enum.ToObject(t, (long)Lua.FromIntPtr(L).ToNumber(pos));
		}
		if (t.IsSubclassOf(typeof(Delegate)) && Lua.FromIntPtr(L).Type(pos) == LuaType.Function)
		{
			LuaFunction func = GetLuaFunction(L, pos);
			func.resultType = t.GetMethod("Invoke").ReturnType;
			return DelegateFactory.CreateDelegate(t, func);
		}
		object o = GetLuaObject(L, pos);
		if (o == null ? !Lua.FromIntPtr(L).IsNoneOrNil(pos) : !t.IsInstanceOfType(o))
		{
			TypeError(L, pos, t.Name);
		}
		return o;
	}

	public static UnityEngine.Object GetUnityObject(IntPtr L, int pos, Type t)
	{
		return (UnityEngine.Object)GetNetObject(L, pos, t);
	}

	public static object GetVarObject(IntPtr L, int pos)
	{
		Lua l = Lua.FromIntPtr(L);
		switch (l.Type(pos))
		{
			case LuaType.Boolean:
				return l.ToBoolean(pos);
			case LuaType.Number:
				return l.ToNumber(pos);
			case LuaType.String:
				return l.ToString(pos, false);
			case LuaType.Table:
				return GetLuaTable(L, pos);
			case LuaType.Function:
				return GetLuaFunction(L, pos);
		}
		return GetLuaObject(L, pos);
	}

	public static object[] GetParamsObject(IntPtr L, int pos, int count)
	{
		object[] list = new object[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = GetVarObject(L, pos + i);
		}
		return list;
	}

	// A registry reference to the value at pos, 0 for nil; any other type is an error.
	static int Ref(IntPtr L, int pos, LuaType type)
	{
		Lua l = Lua.FromIntPtr(L);
		if (l.IsNoneOrNil(pos))
		{
			return 0;
		}
		if (l.Type(pos) != type)
		{
			TypeError(L, pos, l.TypeName(type));
		}
		return Instance.lua.Ref(l, pos);
	}

	public static LuaFunction GetLuaFunction(IntPtr L, int pos)
	{
		int r = Ref(L, pos, LuaType.Function);
		return r == 0 ? null : new LuaFunction(r, Instance.lua);
	}

	public static LuaFunction ToLuaFunction(IntPtr L, int pos)
	{
		return GetLuaFunction(L, pos);
	}

	public static LuaTable GetLuaTable(IntPtr L, int pos)
	{
		int r = Ref(L, pos, LuaType.Table);
		return r == 0 ? null : new LuaTable(r, Instance.lua);
	}

	// Vectors cross as tables {x=, y=, z=}.
	static float Field(IntPtr L, int pos, string name)
	{
		Lua l = Lua.FromIntPtr(L);
		if (!l.IsTable(pos))
		{
			TypeError(L, pos, "vector table");
		}
		l.PushString(name);
		l.RawGet(pos < 0 ? pos - 1 : pos);
		float v = (float)l.ToNumber(-1);
		l.Pop(1);
		return v;
	}

	public static Vector3 GetVector3(IntPtr L, int pos)
	{
		return new Vector3(Field(L, pos, "x"), Field(L, pos, "y"), Field(L, pos, "z"));
	}

	public static Vector2 GetVector2(IntPtr L, int pos)
	{
		return new Vector2(Field(L, pos, "x"), Field(L, pos, "y"));
	}

	// An array comes as a Lua table or as the pushed .NET array.
	static T[] GetArray<T>(IntPtr L, int pos, Func<Lua, T> read)
	{
		Lua l = Lua.FromIntPtr(L);
		if (!l.IsTable(pos))
		{
			return (T[])GetNetObject(L, pos, typeof(T[]));
		}
		pos = l.AbsIndex(pos);
		T[] array = new T[l.RawLen(pos)];
		for (int i = 0; i < array.Length; i++)
		{
			l.RawGetInteger(pos, i + 1);
			array[i] = read(l);
			l.Pop(1);
		}
		return array;
	}

	public static T[] GetArrayNumber<T>(IntPtr L, int pos)
	{
		return GetArray(L, pos, l => (T)Convert.ChangeType(l.ToNumber(-1), typeof(T)));
	}

	public static T[] GetArrayObject<T>(IntPtr L, int pos)
	{
		return GetArray(L, pos, l => (T)GetNetObject(l.Handle, -1, typeof(T)));
	}

	public static void Push(IntPtr L, bool b)
	{
		Lua.FromIntPtr(L).PushBoolean(b);
	}

	// int, uint, short, ushort, byte, sbyte and char arguments take this overload.
	public static void Push(IntPtr L, long n)
	{
		Lua.FromIntPtr(L).PushInteger(n);
	}

	public static void Push(IntPtr L, ulong n)
	{
		Lua.FromIntPtr(L).PushInteger((long)n);
	}

	public static void Push(IntPtr L, float n)
	{
		Lua.FromIntPtr(L).PushNumber(n);
	}

	// null goes to Lua as nil.
	public static void Push(IntPtr L, string s)
	{
		Lua.FromIntPtr(L).PushString(s);
	}

	public static void Push(IntPtr L, Vector3 v)
	{
		Lua l = Lua.FromIntPtr(L);
		l.CreateTable(0, 3);
		l.PushNumber(v.x);
		l.SetField(-2, "x");
		l.PushNumber(v.y);
		l.SetField(-2, "y");
		l.PushNumber(v.z);
		l.SetField(-2, "z");
	}

	public static void Push(IntPtr L, Vector2 v)
	{
		Lua l = Lua.FromIntPtr(L);
		l.CreateTable(0, 2);
		l.PushNumber(v.x);
		l.SetField(-2, "x");
		l.PushNumber(v.y);
		l.SetField(-2, "y");
	}

	// A destroyed object goes to Lua as nil.
	public static void Push(IntPtr L, UnityEngine.Object o)
	{
		PushObject(L, o == null ? null : o);
	}

	public static void Push(IntPtr L, Type t)
	{
		PushObject(L, t);
	}

	public static void Push(IntPtr L, Enum e)
	{
		PushObject(L, e);
	}

	public static void Push(IntPtr L, Delegate d)
	{
		PushObject(L, d);
	}

	public static void Push(IntPtr L, LuaTable t)
	{
		if (t == null)
		{
			Lua.FromIntPtr(L).PushNil();
		}
		else
		{
			t.Push(Lua.FromIntPtr(L));
		}
	}

	public static void PushArray(IntPtr L, Array a)
	{
		PushObject(L, a);
	}

	// Any value as Lua holds it: a Lua reference, a number (a whole double as an integer), a bool, a
	// string, a destroyed Unity object as nil, any other object as a userdata.
	public static void PushVarObject(IntPtr L, object o)
	{
		Lua l = Lua.FromIntPtr(L);
		if (o is LuaBase)
		{
			((LuaBase)o).Push(l);
		}
		else if (o is double)
		{
			double d = (double)o;
			if (d % 1 == 0)
			{
				l.PushInteger((long)d);
			}
			else
			{
				l.PushNumber(d);
			}
		}
		else if (o is bool)
		{
			l.PushBoolean((bool)o);
		}
		else if (o is string)
		{
			l.PushString((string)o);
		}
		else if (o is UnityEngine.Object)
		{
			Push(L, (UnityEngine.Object)o);
		}
		else
		{
			PushObject(L, o);
		}
	}

	// An object goes to Lua as a userdata holding its handle, with the class table of its nearest
	// registered type (for an array, the array's) as metatable; an object already in Lua gets its
	// userdata back.
	public static void PushObject(IntPtr L, object o)
	{
		Lua l = Lua.FromIntPtr(L);
		LuaState s = Instance.lua;
		if (o == null)
		{
			l.PushNil();
			return;
		}
		int handle;
		l.RawGetInteger(LuaRegistry.Index, s.cache);
		if (handles.TryGetValue(o, out handle))
		{
			if (l.RawGetInteger(-1, handle) == LuaType.UserData)
			{
				l.Remove(-2);
				return;
			}
			l.Pop(1);
		}
		handle = ++lastHandle;
		objects[handle] = o;
		handles[o] = handle;
		Marshal.WriteInt32(l.NewUserData(4), handle);
		if (o is Array)
		{
			l.RawGetInteger(LuaRegistry.Index, s.array);
		}
		else if (!PushClass(l, s, o.GetType()))
		{
			l.RawGetInteger(LuaRegistry.Index, s.fallback);
		}
		l.SetMetaTable(-2);
		l.PushCopy(-1);
		l.RawSetInteger(-3, handle);
		l.Remove(-2);
	}
}
