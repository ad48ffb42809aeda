/*
 * Builds new classes at run time with Reflection.Emit. Build defines a run-only dynamic assembly
 * and module named after T. In it, a public type derives from T and implements the given
 * interfaces. Build then calls PropertyBuild once for each name/type pair, which adds a private
 * backing field and public get and set accessors. BuildBak follows the same steps with fixed
 * names: it adds a bool property, a property of type T, and two constructors that call T's
 * parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace TorsaRen.Extend
{
	/// <summary>
	/// Type的扩展工具类
	/// </summary>
	public static class TypeExtend
	{
		/// <summary>
		/// 通过动态编译创建新类型
		/// </summary>
		/// <param name="typeName">新类型名称</param>
		/// <param name="propertyInfoList">新类型属性集</param>
		/// <param name="interfaces">实现接口</param>
		/// <returns>返回已加载的,新类型实例</returns>
		public static Type Build<T>(string typeName, IList<KeyValue<string, Type>> propertyInfoList, params Type[] interfaces) where T : class, new()
		{
			// 要继承的类
			Type baseType = typeof(T);
			// 创建一个程序集代表类库的当前层中定义的动态程序集
			var asmName = new AssemblyName(baseType.Name + ".Build");
			// Each call defines a new in-memory assembly, so two calls with the same T and
			// typeName return two distinct types. No constructor is defined, so CreateType adds a
			// default one that calls T's public parameterless constructor, which the new()
			// constraint guarantees.
			var asmBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run);
			// 建立动态模块
			var moduleBuilder = asmBuilder.DefineDynamicModule(asmName.Name);
			// 建立类型
			var typeBuilder = moduleBuilder.DefineType(typeName, TypeAttributes.Public, typeof(T), interfaces);
			// 定义属性
			foreach (var item in propertyInfoList) PropertyBuild(typeBuilder, item.Key, item.Value);
			// 生成类型
			return typeBuilder.CreateType();
		}

		/// <summary>
		/// 建立属性
		/// </summary>
		/// <param name="typeBuilder">类型构造器</param>
		/// <param name="propertyName">属性名称</param>
		/// <param name="propertyType">属性类型</param>
		private static void PropertyBuild(TypeBuilder typeBuilder, string propertyName, Type propertyType)
		{
			// 建立属性Field
			FieldBuilder propertyField = typeBuilder.DefineField("f" + propertyName, propertyType, FieldAttributes.Private);
			// 构建属性Get方式
			var methodAttr = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.Virtual | MethodAttributes.NewSlot;
			// The accessors are public and virtual with NewSlot, so they can implicitly implement
			// a property of the same name and type declared on one of the interfaces. For example,
			// the pair ("Name", typeof(string)) yields field fName, get_Name returning string, and
			// set_Name(string).
			MethodBuilder methodBuilderGet = typeBuilder.DefineMethod("get_" + propertyName, methodAttr, propertyType, Type.EmptyTypes);
			var iLGenerator1 = methodBuilderGet.GetILGenerator();
			// Getter body: push this, read the backing field from it, and return that value.
			iLGenerator1.Emit(OpCodes.Ldarg_0);
			iLGenerator1.Emit(OpCodes.Ldfld, propertyField);
			iLGenerator1.Emit(OpCodes.Ret);
			// 构造属性Set方式
			MethodBuilder methodBuilderSet = typeBuilder.DefineMethod("set_" + propertyName, methodAttr, null, new Type[] { propertyType });
			var iLGenerator2 = methodBuilderSet.GetILGenerator();
			// Setter body: push this, then the value argument, and store the value into the field;
			// a null return type makes the setter void.
			iLGenerator2.Emit(OpCodes.Ldarg_0);
			iLGenerator2.Emit(OpCodes.Ldarg_1);
			iLGenerator2.Emit(OpCodes.Stfld, propertyField);
			iLGenerator2.Emit(OpCodes.Ret);
			// 定义属性
			PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(propertyName, PropertyAttributes.HasDefault, propertyType, null);
			// 将属性Get与Set方式与之绑定
			propertyBuilder.SetGetMethod(methodBuilderGet);
			// Without binding the accessors, reflection would see two plain methods and no
			// property with this name.
			propertyBuilder.SetSetMethod(methodBuilderSet);
		}


		/// <summary>
		/// 建立
		/// </summary>
		/// <returns></returns>
		private static Type BuildBak<T>() where T : class
		{
			// 要继承的类
			Type baseType = typeof(T);
			// For T named Person, the assembly is named PersonTopModelAsm and the type is named
			// PersonTopModelType.
			var baseTypeName = baseType.Name;
			// 创建一个程序集代表类库的当前层中定义的动态程序集
			var asmName = new AssemblyName(baseTypeName + "TopModelAsm");
			// This is a fresh run-only assembly on every call, as in Build.
			var asmBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run);
			// 建立动态模块
			var moduleBuilder = asmBuilder.DefineDynamicModule(asmName.Name);
			// 建立类型
			var typeBuilder = moduleBuilder.DefineType(typeof(T).Name + "TopModelType", TypeAttributes.Public, typeof(T));
			// 定义属性Field
			var propertyBoolField = typeBuilder.DefineField("fTopModelProperty", typeof(bool), FieldAttributes.Private);
			// Holds the T instance passed to the one-argument constructor.
			var propertyTField = typeBuilder.DefineField("fTopModelTProperty", baseType, FieldAttributes.Private);

			// 构建无参数构造器
			var sconstBuilder = typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes);
			var constGen = sconstBuilder.GetILGenerator();
			constGen.Emit(OpCodes.Ldarg_0);
			// Both constructors rely on T having a public parameterless constructor, which
			// GetConstructor looks up here.
			constGen.Emit(OpCodes.Call, baseType.GetConstructor(Type.EmptyTypes));
			constGen.Emit(OpCodes.Ret);
			// 构建参数为T类型的构造器
			var sconstBuilder2 = typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(T) });
			var constGen2 = sconstBuilder2.GetILGenerator();
			constGen2.Emit(OpCodes.Ldarg_0);
			constGen2.Emit(OpCodes.Call, baseType.GetConstructor(Type.EmptyTypes));
			// The base call consumes this, so this must be pushed again; Stfld needs the object
			// reference below the value being stored.
			constGen2.Emit(OpCodes.Ldarg_0);       // SCONST 必不可少
			constGen2.Emit(OpCodes.Ldarg_1);
			constGen2.Emit(OpCodes.Stfld, propertyTField);
			constGen2.Emit(OpCodes.Ret);

			// 构建属性Get方式
			var methodAttr = MethodAttributes.Public | MethodAttributes.SpecialName;
			// 建立VBOOL属性,并添加到类型中
			var methodBuilderBoolGet = typeBuilder.DefineMethod("get_TopModelProperty", methodAttr, typeof(bool), Type.EmptyTypes);
			// These accessors are public but not virtual, unlike those in PropertyBuild, so they
			// cannot implement interface members.
			var iLGenerator1 = methodBuilderBoolGet.GetILGenerator();
			iLGenerator1.Emit(OpCodes.Ldarg_0);
			iLGenerator1.Emit(OpCodes.Ldfld, propertyBoolField);
			iLGenerator1.Emit(OpCodes.Ret);
			// 建立V属性,并添加到类型中
			var methodBuilderBoolSet = typeBuilder.DefineMethod("set_TopModelProperty", methodAttr, null, new Type[] { typeof(bool) });
			var iLGenerator2 = methodBuilderBoolSet.GetILGenerator();
			iLGenerator2.Emit(OpCodes.Ldarg_0);
			iLGenerator2.Emit(OpCodes.Ldarg_1);
			iLGenerator2.Emit(OpCodes.Stfld, propertyBoolField);
			iLGenerator2.Emit(OpCodes.Ret);
			// 建立属性并绑定对应的Field属性
			PropertyBuilder propertyBuilderBool = typeBuilder.DefineProperty("TopModelProperty", PropertyAttributes.HasDefault, typeof(bool), null);
			// Binds the accessors so reflection sees TopModelProperty as a bool property.
			propertyBuilderBool.SetGetMethod(methodBuilderBoolGet);
			propertyBuilderBool.SetSetMethod(methodBuilderBoolSet);

			// 建立VT属性,并添加到类型中
			var methodBuilderTGet = typeBuilder.DefineMethod("get_TopModelTProperty", methodAttr, baseType, Type.EmptyTypes);
			// Returns the T instance stored by the one-argument constructor, or null if the
			// parameterless constructor was used.
			var iLGen1 = methodBuilderTGet.GetILGenerator();
			iLGen1.Emit(OpCodes.Ldarg_0);
			iLGen1.Emit(OpCodes.Ldfld, propertyTField);
			iLGen1.Emit(OpCodes.Ret);
			// 建立V属性,并添加到类型中
			var methodBuilderTSet = typeBuilder.DefineMethod("set_TopModelTProperty", methodAttr, null, new Type[] { baseType });
			var iLG2 = methodBuilderTSet.GetILGenerator();
			iLG2.Emit(OpCodes.Ldarg_0);
			iLG2.Emit(OpCodes.Ldarg_1);
			iLG2.Emit(OpCodes.Stfld, propertyTField);
			iLG2.Emit(OpCodes.Ret);
			// 建立属性并绑定对应的Field属性
			PropertyBuilder propertyBuilderT = typeBuilder.DefineProperty("TopModelTProperty", PropertyAttributes.HasDefault, baseType, null);
			// Binds the accessors so reflection sees TopModelTProperty as a property of type T.
			propertyBuilderT.SetGetMethod(methodBuilderTGet);
			propertyBuilderT.SetSetMethod(methodBuilderTSet);

			// 生成类型
			return typeBuilder.CreateType();
		}
	}

}
