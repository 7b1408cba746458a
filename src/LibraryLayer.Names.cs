// The library layer's other names for enums of the build.
global using PropertyModifier = PropertyAccessorPrefix;
global using BasicType = PrimitiveType;
global using PropertyType = PropertyKind;
global using IdiomaticNaming = NamingConvention;
