/*
 * Declares a presentation class that currently has no members, fields or behaviour.
 */
using Warehouse.Contracts.DTO;

namespace Warehouse.Presentations
{
    public class SupplierTransaction
    {

    }
}
