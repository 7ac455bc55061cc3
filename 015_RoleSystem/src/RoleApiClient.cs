/*
 * Calls the identity service's role endpoints over HTTP, turning the returned DTOs into view
 * models marked UnModified and posting edited models back as change sets. Each request URL is the
 * configured base address joined to a fixed path. Load methods stream the body into
 * Newtonsoft.Json. Save methods build a change set from each model's State, post it, and rebuild
 * models from the service's answer; for functions this takes a second GET. Roles are matched onto
 * nodes, and functions onto roles, by ID. Any non-success status becomes an ApiException carrying
 * the status code and body text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using IdentityService.DTO;
using Function = IdentityService.DTO.Function;
using RoleSystem.Models;
using Microsoft.Extensions.Configuration;
using RoleSystem.ViewModels;


namespace RoleSystem
{
    /// <summary>
    /// Holds no cached data: each public method issues its own request or requests and returns
    /// newly built models whose State is UnModified.
    /// </summary>
    public class RoleApiClient : IRoleApiClient{
        /// <summary>
        /// Injected client shared by every request; the class never disposes it.
        /// </summary>
        private readonly HttpClient httpClient;

        /// <summary>
        /// Applied to function collections and to role lists after they are rebuilt from DTOs; node
        /// results are not passed through it.
        /// </summary>
        private readonly IRightsManager rightsManager;

        /// <summary>
        /// Read once from the "IdentityURL" configuration key and joined to the paths below by
        /// plain concatenation, so a trailing slash in the setting yields a double slash.
        /// </summary>
        private readonly string baseUrl;

        /// <summary>
        /// Relative endpoint paths, each starting with "/"; the first four are used with GET by the
        /// load methods, the Update paths as POST targets by the save methods.
        /// </summary>
        private readonly string identityUrlNodes = "/api/role/nodes";
        private readonly string identityUrlFunctions = "/api/role/functions";
        private readonly string identityUrlRoles = "/api/role/RolesAndFunctions";
        private readonly string identityUrlNodeWithParents = "/api/role/GetNodeWithParents";
        private readonly string identityUrlRolesUpdate = "/api/role/UpdateRoles";
        private readonly string identityUrlFunctionsUpdate = "/api/role/UpdateFunctions";
        private readonly string identityUrlNodesUpdate = "/api/role/UpdateNodesWithRoleAssignments";
        private readonly string identityUrlUpdateAssignedRolesOnNode = "/api/role/UpdateAssignedRolesNode";

        public RoleApiClient(HttpClient httpClient, IRightsManager rightsManager, IConfiguration configuration)
        {
            this.rightsManager = rightsManager;
            this.httpClient = httpClient;
            this.baseUrl = configuration["IdentityURL"];
        }

        #region Utilities

        /// <summary>
        /// Deserializes straight from the response stream without first building a string; returns
        /// default(T), which is null for the list and DTO types used here, when there is no
        /// readable stream.
        /// </summary>
        private static T DeserializeJsonFromStream<T>(Stream stream)
        {
            if (stream == null || stream.CanRead == false)
                return default(T);

            // Disposing the reader also disposes the underlying stream, so the stream cannot be
            // read again after this call.
            using (var sr = new StreamReader(stream))
            using (var jtr = new JsonTextReader(sr))
            {
                // A default serializer is used, so property names are matched with Newtonsoft's
                // default case-insensitive reading.
                var js = new JsonSerializer();
                var searchResult = js.Deserialize<T>(jtr);
                return searchResult;
            }
        }

        /// <summary>
        /// Reads an error body as text for ApiException.Content; a null stream gives null content
        /// instead of throwing.
        /// </summary>
        private static async Task<string> StreamToStringAsync(Stream stream)
        {
            string content = null;

            if (stream != null)
                using (var sr = new StreamReader(stream))
                    content = await sr.ReadToEndAsync();

            return content;
        }

        #endregion

        /// <summary>
        /// Requests the GetNodeWithParents endpoint for one linked entity, sending the enum as its
        /// integer value. Node roles are picked from the supplied roles list by ID, so a role ID
        /// the service reports that is absent from roles is dropped; supplied roles must have IDs,
        /// since r.ID.Value is read.
        /// </summary>
        public async Task<List<NodeModel>> LoadNodesWithRoles(int linkedID, LinkedNodeType linkedNodeType, List<RoleModel> roles)
        {
            // ResponseHeadersRead returns once headers arrive so the body can be streamed into the
            // deserializer; the using block keeps the response open until that stream is consumed.
            using (var roleAndFunctionsResponse = await httpClient.GetAsync($"{baseUrl}{identityUrlNodeWithParents}?linkedID={linkedID}&linkedNodeType={(int)linkedNodeType}",
                    HttpCompletionOption.ResponseHeadersRead))
            {
                // The stream is taken before the status check so the same body feeds either the
                // JSON deserializer or the error text.
                var stream = await roleAndFunctionsResponse.Content.ReadAsStreamAsync();
                if (roleAndFunctionsResponse.IsSuccessStatusCode)
                {
                    List<RoleNode> roleNodesDto = DeserializeJsonFromStream<List<RoleNode>>(stream);
                    // A null ParentID becomes 0 and a null x.Roles gives an empty list; example:
                    // node Roles [2,5] with supplied role IDs 1, 2 and 3 yields only role 2.
                    var nodeList = roleNodesDto.Select(x => new NodeModel
                    {

                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        LinkedID = x.LinkedID,
                        State = ModifyState.UnModified,
                        NodeTypeID = x.LinkedNodeType,
                        Roles = roles.Where(r => x.Roles != null && x.Roles.Contains(r.ID.Value)).ToList(),
                    });
                    // Select is deferred; ToList runs the mapping once so the caller gets a
                    // concrete list.
                    return nodeList.ToList();
                }
                else
                {
                    // The error body is carried unchanged; no UserFriendlyMessage is set on this
                    // path.
                    var content = await StreamToStringAsync(stream);
                    throw new ApiException
                    {
                        StatusCode = (int)roleAndFunctionsResponse.StatusCode,
                        Content = content,
                    };
                }
            }
        }

        /// <summary>
        /// Loads all roles and functions in one call and links them, so each role's Functions are
        /// built from the same FunctionModel objects held in functionList.
        /// </summary>
        public async Task<Tuple<List<RoleModel>, FunctionsCollection>> LoadAvailableRolesAndFunctions()
        {
            using (var roleAndFunctionsResponse = await httpClient.GetAsync(this.baseUrl + identityUrlRoles,
                    HttpCompletionOption.ResponseHeadersRead))
            {
                var stream = await roleAndFunctionsResponse.Content.ReadAsStreamAsync();
                if (roleAndFunctionsResponse.IsSuccessStatusCode)
                {
                    RolesAndFunctions roleAndFunctionDto = DeserializeJsonFromStream<RolesAndFunctions>(stream);
                    List<Role> roleListDto = roleAndFunctionDto.Roles;
                    List<Function> functionsListDto = roleAndFunctionDto.Functions;

                    // Functions are mapped first because the role mapping looks them up; a null
                    // ParentID becomes 0.
                    var functionList = functionsListDto.Select(x => new FunctionModel
                    {

                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        State = ModifyState.UnModified,
                        Description = x.Description

                    }).ToList();

                    // A function with a null ID is compared as -1, and a role with null
                    // RoleFunctions gets an empty collection; example: RoleFunctions [10,12]
                    // against function IDs 10, 11 and 12 attaches 10 and 12.
                    var roleList = roleListDto.Select(x => new RoleModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        Description = x.Description,
                        PermissionType = x.Permission,
                        Functions = new FunctionsCollection(functionList.Where(f => x.RoleFunctions != null && x.RoleFunctions.Contains(f.ID.GetValueOrDefault(-1))).ToList()),
                        State = ModifyState.UnModified
                    }).ToList();

                    // Ownership is assigned to functions first because the role call needs the
                    // resulting function collection.
                    var resultFunctions = rightsManager.AssignOwnershipProperty(new FunctionsCollection(functionList));
                    roleList = rightsManager.AssignOwnershipProperty(roleList, resultFunctions);
                    var resultRoles = new List<RoleModel>(roleList);
                    return Tuple.Create(resultRoles, resultFunctions);
                }
                else
                {
                    var content = await StreamToStringAsync(stream);
                    throw new ApiException
                    {
                        StatusCode = (int)roleAndFunctionsResponse.StatusCode,
                        Content = content,
                    };
                }
            }
        }

        /// <summary>
        /// Sends all pending role edits in one POST and returns the full roles and functions from
        /// the reply. Only roles in Changed, Create or Delete state are sent; roles marked Delete
        /// must have an ID, since ID.Value is read.
        /// </summary>
        public async Task<Tuple<List<RoleModel>, FunctionsCollection>> SaveRoleData(List<RoleModel> roleStore)
        {
            var rolesToDelete = new List<RoleModel>();
            var rolesToUpdate = new List<IdentityService.DTO.Role>();
            foreach (var r in roleStore)
            {
                if (r.State == ModifyState.Changed) { rolesToUpdate.Add(r.ToDto()); }
                if (r.State == ModifyState.Delete) { rolesToDelete.Add(r); }
                if (r.State == ModifyState.Create)
                {
                    rolesToUpdate.Add(r.ToDto());
                }
            }

            // Example: roles in Changed, Delete (ID 7) and Create state give RolesToDelete [7],
            // one entry in RolesToUpdate and one in RolesToInsert.
            var updatedRoles = new ChangedRoles
            {
                RolesToDelete = rolesToDelete.Select(x => x.ID.Value).ToList(),
                RolesToUpdate = roleStore.Where(x => x.State == ModifyState.Changed).Select(r => r.ToDto()).ToList(),
                RolesToInsert = roleStore.Where(x => x.State == ModifyState.Create).Select(r => r.ToDto()).ToList()
            };

            // Serialized by hand and posted as UTF-8 bytes with an application/json content type.
            string myContent = JsonConvert.SerializeObject(updatedRoles);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using (var responseRoles = await httpClient.PostAsync(baseUrl + identityUrlRolesUpdate, byteContent))
            {
                // Read as a whole string because the body serves both for deserialization and for
                // the error message.
                var roleAndFunctionsContent = await responseRoles.Content.ReadAsStringAsync();
                if (responseRoles.IsSuccessStatusCode)
                {
                    // The reply is a full RolesAndFunctions payload, mapped the same way as in
                    // LoadAvailableRolesAndFunctions.
                    RolesAndFunctions roleFunctionList = JsonConvert.DeserializeObject<RolesAndFunctions>(roleAndFunctionsContent);

                    var functionList = roleFunctionList.Functions.Select(x => new FunctionModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        State = ModifyState.UnModified,
                        Description = x.Description

                    }).ToList();

                    var resultFunctions = rightsManager.AssignOwnershipProperty(new FunctionsCollection(functionList));

                    var roleList = roleFunctionList.Roles.Select(x => new RoleModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        Description = x.Description,
                        PermissionType = x.Permission,
                        Functions = new FunctionsCollection(functionList.Where(f => x.RoleFunctions != null && x.RoleFunctions.Contains(f.ID.GetValueOrDefault(-1))).ToList()),
                        State = ModifyState.UnModified
                    }).ToList();

                    // rigths refresh
                    resultFunctions = rightsManager.AssignOwnershipProperty(new FunctionsCollection(functionList));
                    // Roles receive ownership from the recomputed function collection.
                    roleList = rightsManager.AssignOwnershipProperty(roleList, resultFunctions);
                    var resultRoles = roleList;
                    return Tuple.Create(resultRoles, resultFunctions);
                }
                else
                {
                    // UserFriendlyMessage removes every "UserMessage: " from the body; a body
                    // without it is passed through whole.
                    throw new ApiException
                    {
                        StatusCode = (int)responseRoles.StatusCode,
                        Content = roleAndFunctionsContent,
                        UserFriendlyMessage = roleAndFunctionsContent.Replace("UserMessage: ", "")
                    };
                }
            }
        }

        /// <summary>
        /// Posts the function change set, then issues a separate GET to reload every function, so
        /// the result comes from the service, not from the submitted store. If the POST fails, the
        /// GET is never made.
        /// </summary>
        public async Task<FunctionsCollection> SaveFunctionData(FunctionsCollection functionStore)
        {
            var functionsToDelete = new List<FunctionModel>();
            // Functions marked Delete must have an ID, since ID.Value is read for them below.
            foreach (var f in functionStore)
                if (f.State == ModifyState.Delete) functionsToDelete.Add(f);

            var updatedFunctions = new ChangedFunctions
            {
                FunctionsToDelete = functionsToDelete.Select(x => x.ID.Value).ToList(),
                FunctionsToUpdate = functionStore.Where(x => x.State == ModifyState.Changed).Select(r => r.ToDto()).ToList(),
                FunctionsToInsert = functionStore.Where(x => x.State == ModifyState.Create).Select(r => r.ToDto()).ToList()
            };
            string myContentF = JsonConvert.SerializeObject(updatedFunctions);
            byte[] bufferF = System.Text.Encoding.UTF8.GetBytes(myContentF);
            var byteContentF = new ByteArrayContent(bufferF);
            byteContentF.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The POST body is read only on failure; on success the method goes straight to the
            // reload.
            var responseFunctions = await httpClient.PostAsync(baseUrl + identityUrlFunctionsUpdate, byteContentF);
            if (!responseFunctions.IsSuccessStatusCode)
            {
                string content = await responseFunctions.Content.ReadAsStringAsync();
                // The default message holds only the status, e.g. "(Code: 500)"; it is replaced
                // only when the body starts with "UserMessage: ", so "UserMessage: Name taken"
                // becomes "Name taken".
                string userfriendlymessage = string.Format("(Code: {0})", (int)responseFunctions.StatusCode);
                if (content.StartsWith("UserMessage: "))
                {
                    userfriendlymessage = content.Replace("UserMessage: ", "");
                }
                throw new ApiException
                {
                    StatusCode = (int)responseFunctions.StatusCode,
                    Content = content,
                    UserFriendlyMessage = userfriendlymessage
                };
            }

            // The reload uses the same endpoint and mapping as LoadFunctionData.
            using (var functionsResponse = await httpClient.GetAsync(this.baseUrl + identityUrlFunctions,
                    HttpCompletionOption.ResponseHeadersRead))
            {
                var stream = await functionsResponse.Content.ReadAsStreamAsync();
                if (functionsResponse.IsSuccessStatusCode)
                {
                    List<Function> functionsListDto = DeserializeJsonFromStream<List<Function>>(stream);
                    var functionList = functionsListDto.Select(x => new FunctionModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        State = ModifyState.UnModified,
                        Description = x.Description

                    }).ToList();

                    var resultFunctions = rightsManager.AssignOwnershipProperty(new FunctionsCollection(functionList));
                    return resultFunctions;
                }
                else
                {
                    var content = await StreamToStringAsync(stream);
                    throw new ApiException
                    {
                        StatusCode = (int)functionsResponse.StatusCode,
                        Content = content,
                    };
                }
            }
        }

        /// <summary>
        /// Loads all functions, maps them with a null ParentID as 0 and State UnModified, and
        /// passes the collection through the rights manager.
        /// </summary>
        public async Task<FunctionsCollection> LoadFunctionData()
        {
            using (var functionsResponse = await httpClient.GetAsync(this.baseUrl + identityUrlFunctions,
                    HttpCompletionOption.ResponseHeadersRead))
            {
                var stream = await functionsResponse.Content.ReadAsStreamAsync();
                if (functionsResponse.IsSuccessStatusCode)
                {
                    List<Function> functionsListDto = DeserializeJsonFromStream<List<Function>>(stream);
                    var functionList = functionsListDto.Select(x => new FunctionModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        State = ModifyState.UnModified,
                        Description = x.Description

                    }).ToList();

                    var resultFunctions = rightsManager.AssignOwnershipProperty(new FunctionsCollection(functionList));
                    return resultFunctions;
                }
                else
                {
                    var content = await StreamToStringAsync(stream);
                    // Here every "UserMessage: " is removed from the body, whether or not the body
                    // starts with it.
                    throw new ApiException
                    {
                        StatusCode = (int)functionsResponse.StatusCode,
                        Content = content,
                        UserFriendlyMessage = content.Replace("UserMessage: ", "")
                    };
                }
            }
        }

        /// <summary>
        /// Loads every node and fills its Roles from the supplied list, comparing null role IDs as
        /// -1, so roles have to be loaded before nodes for node roles to be filled.
        /// </summary>
        public async Task<NodesCollection> LoadNodeData(List<RoleModel> roles)
        {
            using (var nodeResponse = await httpClient.GetAsync(this.baseUrl + identityUrlNodes,
                    HttpCompletionOption.ResponseHeadersRead))
            {
                var stream = await nodeResponse.Content.ReadAsStreamAsync();
                if (nodeResponse.IsSuccessStatusCode)
                {
                    List<RoleNode> roleNodeList = DeserializeJsonFromStream<List<RoleNode>>(stream);
                    var nodeList = roleNodeList.Select(x => new NodeModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        LinkedID = x.LinkedID,
                        State = ModifyState.UnModified,
                        NodeTypeID = x.LinkedNodeType,
                        Roles = roles.Where(r => x.Roles != null && x.Roles.Contains(r.ID.GetValueOrDefault(-1))).ToList(),
                    });
                    var nodes = new NodesCollection(nodeList);
                    return nodes;
                }
                else
                {
                    var content = await StreamToStringAsync(stream);
                    throw new ApiException
                    {
                        StatusCode = (int)nodeResponse.StatusCode,
                        Content = content,
                        UserFriendlyMessage = content.Replace("UserMessage: ", "")
                    };
                }

            }
        }

        /// <summary>
        /// For each node in Changed state, computes which role IDs were added and removed against
        /// the node with the same ID in nodeStoreUnmodified. It posts all these diffs together and
        /// returns the nodes from the reply; nodes in other states are not sent.
        /// </summary>
        public async Task<NodesCollection> SaveNodeData(NodesCollection nodeStore, NodesCollection nodeStoreUnmodified, List<RoleModel> roles)
        {
            var updatedNodesDTO = new ChangedNodeRoleAssignments();
            IEnumerable<NodeModel> changedNodes = nodeStore.Where(x => x.State == ModifyState.Changed);
            foreach (var node in changedNodes)
            {
                // Each changed node needs a match by ID in nodeStoreUnmodified; otherwise First
                // throws InvalidOperationException before anything is posted.
                var previouslyAssignedRolesOnNode = nodeStoreUnmodified.Where(x => x.ID == node.ID).First().Roles.Select(x => x.ID).ToList();

                // Example: previous role IDs [1,2,3] and current [2,4] give assigned [4], and the
                // removed list below gives [1,3].
                var assignedRoles = node.Roles
                .Where(x => !previouslyAssignedRolesOnNode.Contains(x.ID))
                .Select(x => x.ID.Value)
                .ToList();

                // Nullable IDs are compared here, then .Value requires every removed role to have
                // an ID.
                var removedRoles = previouslyAssignedRolesOnNode
                    .Where(x => !node.Roles.Select(r => r.ID).Contains(x) )
                    .Select
                    (x => x.Value)
                    .ToList();

                var nodeChangeSet = new ChangedRoleAssignments
                {
                    NodeID = node.ID,
                    RolesAssigned = assignedRoles,
                    RolesRemoved = removedRoles
                };
                
                // An entry is added even when both lists are empty, so a node marked Changed
                // without role changes is still posted.
                updatedNodesDTO.Add(nodeChangeSet);
            }

            string myContentN = JsonConvert.SerializeObject(updatedNodesDTO);
            byte[] bufferN = System.Text.Encoding.UTF8.GetBytes(myContentN);
            var byteContentN = new ByteArrayContent(bufferN);
            byteContentN.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The whole change set goes in one POST, and the reply is read as a node list.
            using (var responseNodes = await httpClient.PostAsync(baseUrl + identityUrlNodesUpdate, byteContentN))
            {
                var nodecontent = await responseNodes.Content.ReadAsStringAsync();
                if (responseNodes.IsSuccessStatusCode)
                {
                    // Returned nodes are re-linked to the supplied roles by ID, as in
                    // LoadNodeData, and all come back UnModified.
                    List<RoleNode> nodeListDto = JsonConvert.DeserializeObject<List<RoleNode>>(nodecontent);
                    var nodeList = nodeListDto.Select(x => new NodeModel
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ParentID = x.ParentID ?? default(int),
                        LinkedID = x.LinkedID,
                        State = ModifyState.UnModified,
                        NodeTypeID = x.LinkedNodeType,
                        Roles = roles.Where(r => x.Roles != null && x.Roles.Contains(r.ID.GetValueOrDefault(-1))).ToList(),
                    });
                    var resultNodes = new NodesCollection(nodeList);
                    return resultNodes;
                }
                else
                {
                    throw new ApiException
                    {
                        StatusCode = (int)responseNodes.StatusCode,
                        Content = nodecontent,
                        UserFriendlyMessage = nodecontent.Replace("UserMessage: ", "")
                    };
                }
            }
        }

        /// <summary>
        /// Posts one node's role changes directly, sending assignedRoles and unassignedRoles as
        /// given with no diffing; nothing is returned on success.
        /// </summary>
        public async Task UpdateAssignedRolesOnNode(int nodeID, List<int> assignedRoles, List<int> unassignedRoles)
        {
            var changedRoleAssigments = new ChangedRoleAssignments
            {
                NodeID = nodeID,
                RolesAssigned = assignedRoles,
                RolesRemoved = unassignedRoles
            };

            string myContentF = JsonConvert.SerializeObject(changedRoleAssigments);
            byte[] bufferF = System.Text.Encoding.UTF8.GetBytes(myContentF);
            var byteContentF = new ByteArrayContent(bufferF);
            byteContentF.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var responseFunctions = await httpClient.PostAsync(baseUrl + identityUrlUpdateAssignedRolesOnNode, byteContentF);
            if (!responseFunctions.IsSuccessStatusCode)
            {
                string content = await responseFunctions.Content.ReadAsStringAsync();
                // Same message rule as SaveFunctionData: the status code, unless the body starts
                // with "UserMessage: ".
                string userfriendlymessage = string.Format("(Code: {0})", (int)responseFunctions.StatusCode);
                if (content.StartsWith("UserMessage: "))
                {
                    userfriendlymessage = content.Replace("UserMessage: ", "");
                }
                throw new ApiException
                {
                    StatusCode = (int)responseFunctions.StatusCode,
                    Content = content,
                    UserFriendlyMessage = userfriendlymessage
                };
            }
        }
    }
}
