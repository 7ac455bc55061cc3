using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Razor;
using Microsoft.CSharp;

namespace PhoneConfig
{
    /// <summary>
    /// Renders a phone configuration template written in Razor against a PhoneConfigModel, e.g.
    /// "account.1.user_name = @Model.Lines[0].UserName" or
    /// "@foreach (var k in Model.FunctionKeys) { ... }". Each template text is compiled once and
    /// reused. Values are written as they are, without HTML encoding.
    /// </summary>
    public static class TemplateCompiler
    {
        private static readonly ConcurrentDictionary<string, Lazy<Type>> compiledTemplates = new ConcurrentDictionary<string, Lazy<Type>>();

        /// <summary>
        /// An empty or null template is returned as it is. A template that does not compile throws
        /// a TemplateCompilationException naming the errors.
        /// </summary>
        public static string CompileTemplate(string template, PhoneConfigModel model)
        {
            if (string.IsNullOrEmpty(template))
                return template;

            Type type = compiledTemplates.GetOrAdd(template, t => new Lazy<Type>(() => Compile(t))).Value;
            var instance = (PhoneConfigTemplate)Activator.CreateInstance(type);
            instance.Model = model;
            return instance.Render();
        }

        private static Type Compile(string template)
        {
            var host = new RazorEngineHost(new CSharpRazorCodeLanguage())
            {
                DefaultBaseClass = typeof(PhoneConfigTemplate).FullName,
                DefaultNamespace = "PhoneConfig.CompiledTemplates",
                DefaultClassName = "ConfigTemplate",
                GeneratedClassContext = new System.Web.Razor.Generator.GeneratedClassContext("Execute", "Write", "WriteLiteral", "WriteTo", "WriteLiteralTo", null)
            };
            host.NamespaceImports.Add("System");
            host.NamespaceImports.Add("System.Collections.Generic");
            host.NamespaceImports.Add("System.Linq");
            host.NamespaceImports.Add("PhoneConfig");
            host.NamespaceImports.Add("PhoneConfig.Models");

            GeneratorResults razor;
            using (var reader = new StringReader(template))
            {
                razor = new RazorTemplateEngine(host).GenerateCode(reader);
            }
            if (!razor.Success)
                throw new TemplateCompilationException(string.Join(Environment.NewLine, razor.ParserErrors.Select(e => e.ToString())));

            var parameters = new CompilerParameters { GenerateInMemory = true, GenerateExecutable = false };
            parameters.ReferencedAssemblies.Add(typeof(object).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(Uri).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(Enumerable).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof(PhoneConfigTemplate).Assembly.Location);

            CompilerResults results;
            using (var provider = new CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromDom(parameters, razor.GeneratedCode);
            }
            var errors = results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).ToList();
            if (errors.Count > 0)
                throw new TemplateCompilationException(string.Join(Environment.NewLine, errors.Select(e => $"({e.Line},{e.Column}) {e.ErrorText}")));

            return results.CompiledAssembly.GetType(host.DefaultNamespace + "." + host.DefaultClassName);
        }
    }

    /// <summary>
    /// Base class of the compiled templates: Model is the phone's data and the rest is what the
    /// Razor generated code calls to write the output.
    /// </summary>
    public abstract class PhoneConfigTemplate
    {
        private readonly StringBuilder output = new StringBuilder();

        public PhoneConfigModel Model { get; set; }

        public abstract void Execute();

        public string Render()
        {
            output.Clear();
            Execute();
            return output.ToString();
        }

        public void Write(object value)
        {
            output.Append(value);
        }

        public void WriteLiteral(string value)
        {
            output.Append(value);
        }

        public void WriteTo(TextWriter writer, object value)
        {
            writer.Write(value);
        }

        public void WriteLiteralTo(TextWriter writer, string value)
        {
            writer.Write(value);
        }

        /// <summary>
        /// An attribute holding code, e.g. label="@k.Label". As in Razor pages, an attribute whose
        /// code values are all null or false is left out, and a lone true writes the attribute's
        /// name as its value.
        /// </summary>
        public void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params object[] values)
        {
            if (values.Length == 0)
            {
                output.Append(prefix.Item1).Append(suffix.Item1);
                return;
            }

            bool started = false;
            foreach (dynamic part in values)
            {
                string partPrefix = part.Item1.Item1;
                object value = part.Item2.Item1;
                if (value == null)
                    continue;
                if (value is bool)
                {
                    if (!(bool)value)
                        continue;
                    value = name;
                }
                if (!started)
                {
                    output.Append(prefix.Item1);
                    started = true;
                }
                output.Append(partPrefix).Append(value);
            }
            if (started)
                output.Append(suffix.Item1);
        }
    }

    public class TemplateCompilationException : Exception
    {
        public TemplateCompilationException(string message) : base(message)
        {
        }
    }
}
