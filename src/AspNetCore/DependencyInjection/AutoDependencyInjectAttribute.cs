/*
 * Marks a class for the assembly scan, together with the lifetime to register it under, Scoped by
 * default. Derived classes do not inherit the mark.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Veldevo.Library.AspNetCore.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class AutoDependencyInjectAttribute : Attribute
    {
        public AutoDependencyInjectAttribute(ServiceLifetime serviceLifetime = ServiceLifetime.Scoped)
        {
            ServiceLifetime = serviceLifetime;
        }

        public ServiceLifetime ServiceLifetime { get; }
    }
}
