/// <summary>
/// Keeps a stack of per-method records for the method being converted, shared through the single
/// Instance object. EnterMethod pushes a LocalVariableMethod built from the method's name, type
/// parameters, declarations and parameters, unless the top entry already has that name. Every
/// property then reads from the top entry. With the stack empty, string properties return "", bool
/// properties return false and collection properties return null. AddConstantVariable passes the
/// constant to the base class and, unless App.commentIfElse is set, reparses the top method's body
/// into statements and variables.
/// </summary>
internal sealed class MethodLocalVariables:LocalVariableContainer
{
    /// <summary>
    /// Being private, this constructor leaves the static Instance as the only object, so all
    /// callers share one stack.
    /// </summary>
    private MethodLocalVariables()
    {
    }
    public void EnterMethod(string methodName,System.Collections.Generic.List<string>typeParameters,System.Collections.Generic.Dictionary<string,System.Collections.Generic.List<string>>localTypes,TypeInformation typeInfo,bool isStaticNestedClassConstructor,bool isConstructor,bool isAnonymousClassMethod,System.Collections.Generic.List<string>declarations,System.Collections.Generic.HashSet<MethodParameter>parameters)
    {
        // Calling again for the method already on top does nothing: no second entry is pushed, its
        // tokens are not rebuilt, and the two calls that follow the push are not repeated.
        if (this.containedItems.Count > 0 && this.containedItems.Peek().methodName == methodName)
        {
            return;
        }

        var localVariableMethod = new LocalVariableMethod(methodName,typeParameters,typeInfo,declarations,parameters,isStaticNestedClassConstructor,isConstructor,isAnonymousClassMethod);
        localVariableMethod.Contain(localTypes);
        this.containedItems.Push(localVariableMethod);

        // These two calls run only after a new method has been pushed, never on the early return
        // above.
        this.DontPullStaticsOut();
        this.SetThreadInstanceLocalName();
    }
    public bool IsConstructor
    {
        get
        {
            return this.containedItems.Count > 0 && ((LocalVariableMethod)this.containedItems.Peek()).isConstructor;
        }
    }
    public bool IsStaticNestedClassConstructor
    {
        get
        {
            return this.containedItems.Count > 0 && ((LocalVariableMethod)this.containedItems.Peek()).isStaticNestedClassConstructor;
        }
    }
    public override void AddConstantVariable(string name,string value)
    {
        // Outside any method the constant is dropped entirely, because there is no top entry to
        // hold it or to refresh.
        if (this.containedItems.Count > 0)
        {
            base.AddConstantVariable(name,value);
            // The top method's BodyStatements and BodyVariables are rebuilt from its current body
            // only when this flag is off; otherwise they keep their earlier values.
            if (!App.commentIfElse)
            {
                ((LocalVariableMethod)this.containedItems.Peek()).UpdateFromBody();
            }
        }
    }
    public string MethodDeclaration
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).methodDeclaration;
            }
            // Callers get an empty string rather than null when no method has been entered.
            return "";
        }
    }
    public string MethodBody
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).methodBody;
            }
            return "";
        }
    }
    public System.Collections.Generic.List<BodyVariable> BodyVariables
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).BodyVariables;
            }
            // Unlike the string properties, the collection properties return null on an empty
            // stack, so callers must check for it.
            return null;
        }
    }
    public System.Collections.Generic.List<BodyStatement> BodyStatements
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).BodyStatements;
            }
            return null;
        }
    }
    public System.Collections.Generic.List<NameAndType> Parameters
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).Parameters;
            }
            return null;
        }
    }
    public System.Collections.Generic.List<string> Declarations
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).Declarations;
            }
            return null;
        }
    }
    public System.Collections.Generic.HashSet<IdentifierToken> DeclaredTokens
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).DeclaredTokens;
            }
            return null;
        }
    }
    public System.Collections.Generic.Dictionary<IdentifierToken,string> DeclaredTokenTypes
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).DeclaredTokenTypes;
            }
            return null;
        }
    }
    public System.Collections.Generic.HashSet<IdentifierToken> ParameterTokens
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).ParameterTokens;
            }
            return null;
        }
    }
    public bool IsAnonymousClassMethod
    {
        get
        {
            return this.containedItems.Count > 0 && ((LocalVariableMethod)this.containedItems.Peek()).isAnonymousClassMethod;
        }
    }
    public System.Collections.Generic.List<LocalDeclaration> LocalDeclarations
    {
        get
        {
            if (this.containedItems.Count > 0)
            {
                return ((LocalVariableMethod)this.containedItems.Peek()).LocalDeclarations;
            }
            return null;
        }
    }
    public bool IsNestedMethod
    {
        get
        {
            // Trace: a stack of one entry always gives false; two entries with a constructor on
            // top give false; two entries with an ordinary method on top give true.
            return (this.containedItems.Count <= 0 || !this.IsConstructor) && this.containedItems.Count > 1;
        }
    }
    /// <summary>
    /// This is the shared instance that all conversion code uses.
    /// </summary>
    public static readonly MethodLocalVariables Instance = new MethodLocalVariables();

    /// <summary>
    /// Holds one method's flags plus the name tokens and parsed body data built from its
    /// parameters, declarations and body.
    /// </summary>
    private class LocalVariableMethod : LocalVariableContainer.ContainedItem
    {
        public readonly bool isStaticNestedClassConstructor;
        public readonly bool isConstructor;
        public readonly bool isAnonymousClassMethod;
        /// <summary>
        /// This is the list passed to the constructor, kept by reference rather than copied.
        /// </summary>
        public System.Collections.Generic.List<string> Declarations { get; private set; }
        public System.Collections.Generic.List<LocalDeclaration> LocalDeclarations { get; private set; } = new System.Collections.Generic.List<LocalDeclaration>();
        public System.Collections.Generic.List<NameAndType> Parameters { get; private set; } = new System.Collections.Generic.List<NameAndType>();
        public System.Collections.Generic.HashSet<IdentifierToken> ParameterTokens { get; private set; } = new System.Collections.Generic.HashSet<IdentifierToken>();
        public System.Collections.Generic.HashSet<IdentifierToken> DeclaredTokens { get; private set; } = new System.Collections.Generic.HashSet<IdentifierToken>();
        public System.Collections.Generic.Dictionary<IdentifierToken,string> DeclaredTokenTypes { get; private set; } = new System.Collections.Generic.Dictionary<IdentifierToken,string>();
        public System.Collections.Generic.List<BodyVariable> BodyVariables { get; private set; } = new System.Collections.Generic.List<BodyVariable>();
        public System.Collections.Generic.List<BodyStatement> BodyStatements { get; private set; } = new System.Collections.Generic.List<BodyStatement>();
        /// <summary>
        /// Tokenizes each parameter name into ParameterTokens, and each declaration's name into
        /// DeclaredTokens, recording the declaration's type for each of those tokens.
        /// </summary>
        public LocalVariableMethod(string methodName,System.Collections.Generic.List<string>typeParameters,TypeInformation typeInfo,System.Collections.Generic.List<string>declarations,System.Collections.Generic.HashSet<MethodParameter>parameters,bool isStaticNestedClassConstructor,bool isConstructor,bool isAnonymousClassMethod):base(methodName,typeParameters,typeInfo)
        {
            this.isStaticNestedClassConstructor = isStaticNestedClassConstructor;
            this.isConstructor = isConstructor;
            this.isAnonymousClassMethod = isAnonymousClassMethod;
            this.Declarations = declarations;

            // Because parameters is a HashSet, the order of entries in Parameters follows set
            // enumeration order, not the order in the method signature.
            foreach (var localVariable in parameters)
            {
                this.Parameters.Add(new NameAndType(localVariable.name,localVariable.type));
                this.AddTokens(localVariable.name,ParameterTokens);
            }
            foreach (var declaration in this.Declarations)
            {
                string name;
                string type;
                // Each declaration string is split into a name and a type; only the name is
                // tokenized, and the type becomes the value for those tokens.
                DeclarationParser.SplitDeclaration(declaration,out name,out type);
                this.AddTokens(name,DeclaredTokens,type,DeclaredTokenTypes);
            }
        }
        public void UpdateFromBody()
        {
            // An empty body leaves both lists as they were, which is the initial empty lists if
            // this has not yet run with a body.
            if (this.methodBody.Length > 0)
            {
                this.BodyStatements = BodyParser.Instance.ParseStatements(this.methodBody);
                this.BodyVariables = BodyParser.Instance.ParseVariables(this.methodBody);
            }
        }
        /// <summary>
        /// Adds every token parsed from text to the set, which ignores duplicates. When a
        /// dictionary is given, each token is also mapped to value.
        /// </summary>
        private void AddTokens(string text,System.Collections.Generic.HashSet<IdentifierToken>tokens,string value = "",System.Collections.Generic.Dictionary<IdentifierToken,string>values = null)
        {
            foreach (var token in IdentifierTokens.Parse(text))
            {
                tokens.Add(token);
                // An empty type records the token without a type entry. For example, with name "a"
                // and type "", "a"'s tokens reach DeclaredTokens but not DeclaredTokenTypes. A
                // later declaration with the same token overwrites the earlier type through the
                // indexer.
                if (values != null && value.Length > 0)
                {
                    values[token] = value;
                }
            }
        }
    }
}
