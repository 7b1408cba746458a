// The library layer's other names for enums of the build.
global using _g1668 = DocCommentTag;
global using _g1852 = PropertyAccessorPrefix;
global using PropertyModifier = PropertyAccessorPrefix;
global using _g1853 = KnownJavaInterface;
global using _g202 = PrimitiveType;
global using BasicType = PrimitiveType;
global using PropertyType = PropertyKind;
global using IdiomaticNaming = NamingConvention;
