/*
 * Registers ColumnFormattingHandler with Autofac as a single shared IColumnFormattingHandler, so
 * every resolve gets the same instance.
 */
using Autofac;
using ColumnFormattings.Interfaces;
using DependencyInjection;

namespace ColumnFormattings.Configurations
{
    public class ColumnFormattingConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ColumnFormattingHandler>().As<IColumnFormattingHandler>().SingleInstance();
        }
    }
}
