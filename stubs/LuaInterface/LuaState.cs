// Stand-in for uLua's LuaState, LuaFunction and LuaTable: a KeraLua Lua 5.4 state, and registry
// references to Lua functions and tables held from C#.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
	public class LuaState
	{
		// The Lua side of the runtime. A LuaCSFunction reaches Lua wrapped, so that an error the
		// trampoline reports (ERR, message) is raised with error() in Lua. Instances index their
		// class table, whose methods and LuaField getters and setters are looked up along the
		// registered base types. A .NET array reads as a table of its elements, from 1.
		const string Prelude = @"
local ERR, gc, aget, alen = ...
local G, S, B = {}, {}, {}
local function chk(a, ...)
	if rawequal(a, ERR) then error((...), 2) end
	return a, ...
end
local function wrap(f)
	return function(...) return chk(f(...)) end
end
local function get(c, o, k)
	repeat
		local v = rawget(c, k)
		if v ~= nil then return v end
		v = G[c][k]
		if v then return v(o, k) end
		c = B[c]
	until c == nil
end
local function set(c, o, k, v)
	repeat
		local f = S[c][k]
		if f then return f(o, k, v) end
		c = B[c]
	until c == nil
	error('field or property ' .. tostring(k) .. ' does not exist', 2)
end
local function reglib(name, c, g, s, b)
	for k, f in pairs(c) do c[k] = wrap(f) end
	for k, f in pairs(g) do g[k] = wrap(f) end
	for k, f in pairs(s) do s[k] = wrap(f) end
	G[c], S[c], B[c] = g, s, b
	c.__index = function(o, k) return get(c, o, k) end
	c.__newindex = function(o, k, v) return set(c, o, k, v) end
	c.__gc = gc
	setmetatable(c, { __index = c.__index, __newindex = c.__newindex })
	local t = _G
	for p, dot in name:gmatch('([^.]+)(%.?)') do
		if dot == '' then
			rawset(t, p, c)
		else
			if rawget(t, p) == nil then rawset(t, p, {}) end
			t = rawget(t, p)
		end
	end
end
local function find(name)
	local t = _G
	for p in name:gmatch('[^.]+') do
		if type(t) ~= 'table' then return nil end
		t = t[p]
	end
	return t
end
return reglib, find, debug.traceback, { __gc = gc }, setmetatable({}, { __mode = 'v' }),
	{ __gc = gc, __index = wrap(aget), __len = wrap(alen) }";

		internal Lua L;
		internal int reglib, find, traceback, fallback, cache, array;
		internal Dictionary<Type, int> classes = new Dictionary<Type, int>();
		// References whose LuaFunction or LuaTable was collected, freed at the next reference.
		internal ConcurrentQueue<int> garbage = new ConcurrentQueue<int>();

		public LuaState()
		{
			L = new Lua();
			L.Encoding = Encoding.UTF8;
			L.LoadString(Prelude, "runtime");
			L.PushLightUserData(LuaScriptMgr.ErrorMark);
			LuaScriptMgr.PushCSFunction(L, LuaScriptMgr.Collect);
			LuaScriptMgr.PushCSFunction(L, LuaScriptMgr.ArrayIndex);
			LuaScriptMgr.PushCSFunction(L, LuaScriptMgr.ArrayLength);
			L.Call(4, 6);
			array = L.Ref(LuaRegistry.Index);
			cache = L.Ref(LuaRegistry.Index);
			fallback = L.Ref(LuaRegistry.Index);
			traceback = L.Ref(LuaRegistry.Index);
			find = L.Ref(LuaRegistry.Index);
			reglib = L.Ref(LuaRegistry.Index);
		}

		// A new empty table of this state, held from C#.
		public LuaTable NewTable()
		{
			L.NewTable();
			LuaTable table = new LuaTable(Ref(L, -1), this);
			L.Pop(1);
			return table;
		}

		internal int Ref(Lua l, int pos)
		{
			int r;
			while (garbage.TryDequeue(out r))
			{
				l.Unref(LuaRegistry.Index, r);
			}
			l.PushCopy(pos);
			return l.Ref(LuaRegistry.Index);
		}
	}

	public class LuaBase
	{
		protected int reference;
		protected LuaState lua;

		public LuaBase(int reference, LuaState interpreter)
		{
			this.reference = reference;
			lua = interpreter;
		}

		~LuaBase()
		{
			lua.garbage.Enqueue(reference);
		}

		internal void Push(Lua l)
		{
			l.RawGetInteger(LuaRegistry.Index, reference);
		}
	}

	public class LuaFunction : LuaBase
	{
		public LuaFunction(int reference, LuaState interpreter) : base(reference, interpreter)
		{
		}

		public IntPtr GetLuaState()
		{
			return lua.L.Handle;
		}

		// Leaves the error handler and the function above the returned top.
		public int BeginPCall()
		{
			int top = lua.L.GetTop();
			lua.L.RawGetInteger(LuaRegistry.Index, lua.traceback);
			Push(lua.L);
			return top;
		}

		public bool PCall(int oldTop, int args)
		{
			return PCall(lua.L, oldTop, args);
		}

		internal static bool PCall(Lua l, int oldTop, int args)
		{
			if (l.PCall(args, -1, oldTop + 1) == LuaStatus.OK)
			{
				return true;
			}
			LuaScriptMgr.OnError(l);
			return false;
		}

		// The return type of the delegate this function was made into by the runtime, if any.
		internal Type resultType;

		// The results above the error handler, or null when there are none. For a delegate's
		// function the first one comes as the delegate's int, float or char, which the delegate
		// factory unboxes, rather than as a Lua number's double.
		public object[] PopValues(int oldTop)
		{
			object[] values = PopValues(lua.L, oldTop);
			if (values != null && values[0] is double)
			{
				double d = (double)values[0];
				if (resultType == typeof(float))
				{
					values[0] = (float)d;
				}
				else if (resultType == typeof(int) || resultType == typeof(char))
				{
					values[0] = Convert.ChangeType((long)d, resultType);
				}
			}
			return values;
		}

		internal static object[] PopValues(Lua l, int oldTop)
		{
			int count = l.GetTop() - oldTop - 1;
			if (count <= 0)
			{
				return null;
			}
			object[] values = new object[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = LuaScriptMgr.GetVarObject(l.Handle, oldTop + 2 + i);
			}
			l.SetTop(oldTop + 1);
			return values;
		}

		public void EndPCall(int oldTop)
		{
			lua.L.SetTop(oldTop);
		}

		// The results, or null when there are none or the call failed.
		public object[] Call()
		{
			int top = BeginPCall();
			object[] values = PCall(top, 0) ? PopValues(top) : null;
			EndPCall(top);
			return values;
		}
	}

	// Reads and writes are raw, so that no metamethod can raise a Lua error through C# frames.
	public class LuaTable : LuaBase
	{
		public LuaTable(int reference, LuaState interpreter) : base(reference, interpreter)
		{
		}

		public object this[string key]
		{
			get { return rawget(key); }
		}

		public object rawget(string key)
		{
			Lua l = lua.L;
			Push(l);
			l.PushString(key);
			l.RawGet(-2);
			object o = LuaScriptMgr.GetVarObject(l.Handle, -1);
			l.Pop(2);
			return o;
		}

		public void Set(string key, object value)
		{
			Lua l = lua.L;
			Push(l);
			l.PushString(key);
			LuaScriptMgr.PushVarObject(l.Handle, value);
			l.RawSet(-3);
			l.Pop(1);
		}

		public ICollection Keys
		{
			get
			{
				Lua l = lua.L;
				List<object> keys = new List<object>();
				Push(l);
				l.PushNil();
				while (l.Next(-2))
				{
					keys.Add(LuaScriptMgr.GetVarObject(l.Handle, -2));
					l.Pop(1);
				}
				l.Pop(1);
				return keys;
			}
		}

		public T[] ToArray<T>()
		{
			Lua l = lua.L;
			Push(l);
			T[] array = new T[l.RawLen(-1)];
			for (int i = 0; i < array.Length; i++)
			{
				l.RawGetInteger(-1, i + 1);
				array[i] = (T)LuaScriptMgr.GetVarObject(l.Handle, -1);
				l.Pop(1);
			}
			l.Pop(1);
			return array;
		}
	}
}
