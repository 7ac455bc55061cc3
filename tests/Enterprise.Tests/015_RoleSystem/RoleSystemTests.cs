/*
 * Tests the role system's function tree against RoleServer, a server in the test whose function
 * list the constructor fills with one tree: All (1) over Orders (10) and Invoices (11), with
 * Credit notes (20) under Invoices. A client made with a set of function ids loads that list as
 * FunctionModel items, and each item's State decides what SaveFunctionData sends. The server
 * records each call's path and body so a test can read what was sent. The other tests work on the
 * loaded list directly, through the tree and detail view models' drop and parent choice and the
 * list's own add and remove.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IdentityService.DTO;
using Newtonsoft.Json;
using RoleSystem;
using RoleSystem.Models;
using RoleSystem.ViewModels;
using Xunit;
using Function = IdentityService.DTO.Function;

namespace Enterprise.Tests.Roles
{
    /// <summary>
    /// The function side of the role system. RoleModel has a WPF Brush property, so nothing that
    /// touches roles loads under Mono.
    /// </summary>
    public class RoleSystemTests
    {
        /// <summary>
        /// A new server per test, since xUnit builds the class afresh for each one.
        /// </summary>
        private readonly RoleServer server = new RoleServer();

        public RoleSystemTests()
        {
            server.Functions.AddRange(new[]
            {
                new Function { ID = 1, Name = "All", Description = "root" },
                new Function { ID = 10, ParentID = 1, Name = "Orders", Description = "orders" },
                new Function { ID = 11, ParentID = 1, Name = "Invoices", Description = "invoices" },
                new Function { ID = 20, ParentID = 11, Name = "Credit notes", Description = "credit" },
            });
        }

        [Fact]
        public async Task Functions_are_read_with_what_the_employee_owns_and_only_edited_ones_are_saved()
        {
            // The employee may use 1 and 10: a function is theirs when its parent is one of those.
            var client = server.Client(1, 10);
            var functions = await client.LoadFunctionData();
            // In load order 1, 10, 11, 20: 10 and 11 have parent 1, which the employee holds, so
            // they are owned. 20's parent, 11, is not held, and 1 has no parent.
            Assert.Equal(new[] { false, true, true, false }, functions.Select(f => f.Ownership));

            var orders = functions.Single(f => f.ID == 10);
            orders.Name = "Orders and returns";
            orders.State = ModifyState.Changed;
            functions.Single(f => f.ID == 20).State = ModifyState.Delete;
            // Marked Create, this function must go out among the inserts.
            functions.Add(new FunctionModel { ID = -2, ParentID = 11, Name = "Reminders", Description = "reminders", State = ModifyState.Create });

            var saved = await client.SaveFunctionData(functions);

            // The recorded body of the update call holds three lists. Updates must hold only the
            // edited function, deletes only id 20, and inserts only the new one.
            var sent = JsonConvert.DeserializeObject<ChangedFunctions>(server.Calls.Single(c => c.Path == "/api/role/UpdateFunctions").Body);
            Assert.Equal("Orders and returns", sent.FunctionsToUpdate.Single().Name);
            Assert.Equal(new[] { 20 }, sent.FunctionsToDelete);
            Assert.Equal(11, sent.FunctionsToInsert.Single().ParentID);
            // The returned list drops the deleted function, keeps the rest in order with the edit
            // applied, and resets every State.
            Assert.Equal(new[] { "All", "Orders and returns", "Invoices", "Reminders" }, saved.Select(f => f.Name));
            Assert.All(saved, f => Assert.Equal(ModifyState.UnModified, f.State));
        }

        [Fact]
        public async Task A_refused_function_save_shows_the_servers_user_message_else_the_status_code()
        {
            var client = server.Client(1);
            var functions = await client.LoadFunctionData();

            // The part after the "UserMessage:" prefix becomes the user-friendly message,
            // alongside the 409.
            server.RefusePosts = (HttpStatusCode.Conflict, "UserMessage: Function is in use");
            var refused = await Assert.ThrowsAsync<ApiException>(() => client.SaveFunctionData(functions));
            Assert.Equal("Function is in use", refused.UserFriendlyMessage);
            Assert.Equal(409, refused.StatusCode);

            // A body without that prefix falls back to the status code in the message, and the raw
            // body is kept in Content.
            server.RefusePosts = (HttpStatusCode.InternalServerError, "boom");
            refused = await Assert.ThrowsAsync<ApiException>(() => client.SaveFunctionData(functions));
            Assert.Equal("(Code: 500)", refused.UserFriendlyMessage);
            Assert.Equal("boom", refused.Content);
            // Nothing is read again after a refused save.
            Assert.Single(server.Calls, c => c.Path == "/api/role/functions");
        }

        [Fact]
        public async Task Dropping_a_function_on_another_moves_it_there_and_marks_it_changed()
        {
            var functions = await server.Client(1).LoadFunctionData();
            var orders = functions.Single(f => f.ID == 10);
            var invoices = functions.Single(f => f.ID == 11);
            var all = functions.Single(f => f.ID == 1);
            // Puts Orders among All's children so the move can be seen taking it out of there.
            all.Children.Add(orders);
            var tree = new FunctionTreeViewModel { NodeTree = functions };
            bool edited = false;
            // Set once the tree reports the detail content changed, which the drop must raise.
            tree.PropertyChanged += (s, e) => edited |= e.PropertyName == "PublishDetailContentChanged";

            // DraggedItemParent is the function dropped onto, and the dragged item moves under it.
            tree.DropCommand.Execute(new DragDropParameter { DraggedItem = orders, DraggedItemParent = invoices });

            Assert.Equal(11, orders.ParentID);
            Assert.DoesNotContain(orders, all.Children);
            Assert.Contains(orders, invoices.Children);
            Assert.Equal(ModifyState.Changed, orders.State);
            Assert.Same(orders, tree.SelectedItem);
            Assert.True(edited);
        }

        [Fact]
        public async Task Dropping_a_function_after_a_sibling_puts_it_there_under_their_parent()
        {
            var functions = await server.Client(1).LoadFunctionData();
            var all = functions.Single(f => f.ID == 1);
            var orders = functions.Single(f => f.ID == 10);
            var invoices = functions.Single(f => f.ID == 11);
            all.Children.Add(orders);
            all.Children.Add(invoices);
            // AddItem appends a new child to the given function and returns it; here it makes
            // All's third child.
            var added = functions.AddItem(all);
            var tree = new FunctionTreeViewModel { NodeTree = functions };

            // After Invoices: its parent and the place after it, counted with Orders still first.
            tree.DropCommand.Execute(new DragDropParameter { DraggedItem = orders, DraggedItemParent = all, DropIndex = 2 });

            // Drop index 2 is the place after Invoices counted with Orders still at 0. Once Orders
            // is taken out that place is index 1, which gives Invoices, Orders, then the added
            // item. Orders keeps parent 1, since it stays among All's children.
            Assert.Equal(new[] { invoices, orders, added }, all.Children);
            Assert.Equal(1, orders.ParentID);
            // Beside a top-level function there is no parent to move under.
            Assert.False(tree.DropCommand.CanExecute(new DragDropParameter { DraggedItem = invoices }));
        }

        [Fact]
        public async Task A_function_cannot_be_moved_under_itself_or_its_own_subfunctions()
        {
            var functions = await server.Client(1).LoadFunctionData();
            var invoices = functions.Single(f => f.ID == 11);
            invoices.Children.Add(functions.Single(f => f.ID == 20));
            var detail = new FunctionDetailViewModel { AllFunctions = functions };

            detail.Function = invoices;
            // The offered parents leave out Invoices itself and its subfunction 20, so only 1 and
            // 10 remain.
            Assert.Equal(new[] { 1, 10 }, detail.ParentFunctions.Select(f => f.ID.Value));

            // Choosing parent 10 records the move in NodeMoved and marks Invoices Changed.
            detail.ParentID = 10;
            Assert.Equal(10, detail.NodeMoved);
            Assert.Equal(ModifyState.Changed, invoices.State);
        }

        [Fact]
        public async Task Removing_a_new_function_also_takes_its_new_subfunctions_out_of_the_list()
        {
            var functions = await server.Client(1).LoadFunctionData();
            var orders = functions.Single(f => f.ID == 10);
            // A new function under Orders, then another new one under that.
            var added = functions.AddItem(orders);
            var sub = functions.AddItem(added);

            // Removing the new parent also takes its new child out of the list and unhooks the
            // parent from Orders' children.
            functions.MarkedItemToRemove(added);

            Assert.DoesNotContain(added, functions);
            Assert.DoesNotContain(sub, functions);
            Assert.DoesNotContain(added, orders.Children);
        }
    }
}
