/*
 * Builds two navigation trees from the project's application configuration and checks the
 * data-distribution configuration, returning its problems as ValidationInfo messages.
 * UpdateApplicationTrees rebuilds either the event-object tree (incidences grouped by key, each
 * with the configured objects of its element types) or the communication tree (PDC servers with
 * their PMU stations, then ICCP servers), and GetTree4Communication hands out whichever has been
 * built. Validate walks the ICCP servers, the PDC servers and the OPC server and gathers what
 * Validate_item reports for each. Both paths read their data through the injected ProjectService,
 * so it must be set before any of them runs.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using static Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionService
{
	/// <summary>
	/// The CompositeUI attribute registers this class as the IDataDistributionService
	/// implementation in the container.
	/// </summary>
	[Service(typeof(IDataDistributionService))]
	public class DataDistributionService : IDataDistributionService, IValidator
	{
		/// <summary>
		/// Filled by property injection; tree building, validation and IsValid all read their
		/// configuration through it.
		/// </summary>
		private IProjectService _ProjectService;
		/// <summary>
		/// Invariant culture keeps the numeric IDs and positions written into leaves and duplicate
		/// checks independent of the user's locale.
		/// </summary>
		private static CultureInfo m_Ci = CultureInfo.InvariantCulture;


		/// <summary>
		/// Replaced as a whole each time UpdateApplicationTrees runs with any type other than the
		/// event-object tree.
		/// </summary>
		private TreeNode<Leaf> bigtree4Communication;
		/// <summary>
		/// Replaced as a whole each time UpdateApplicationTrees runs with
		/// TreeTypes.tree4_2nd_page_EventObjects.
		/// </summary>
		private TreeNode<Leaf> tree4_2nd_page_EventObjects;
		/// <summary>
		/// Kept from the injected setter, which also registers this instance with the service.
		/// </summary>
		private IValidationService _ValidatorService;


		#region ctor
		/// <summary>
		/// Nothing is set up here; both services arrive later by property injection.
		/// </summary>
		public DataDistributionService()
		{}
		#endregion
		#region Interface IDataDistributionService implementation
		/// <summary>
		/// Only bigtree4Communication returns the whole communication tree, with its PDC, ICCP and OPC
		/// branches; the event-object type returns its own tree. Both are null until
		/// UpdateApplicationTrees has built them.
		/// </summary>
		public TreeNode<Leaf> GetTree4Communication(TreeTypes etype)
		{
			TreeNode<Leaf> tree = null;
			switch (etype)
			{
				case TreeTypes.bigtree4Communication: tree = bigtree4Communication; break;
				case TreeTypes.tree4_2nd_page_EventObjects: tree = tree4_2nd_page_EventObjects; break;
				// Any other tree type gives null, the same result as a tree that has not been
				// built.
				default: return null;
			}

			return tree;
		}

		/// <summary>
		/// Reads ApplicationConfigData, not DataDistributionData; the event-object type rebuilds
		/// that tree, every other value rebuilds the communication tree.
		/// </summary>
		public void UpdateApplicationTrees(TreeTypes treetype)
		{
			IConfigData config = ProjectService.ApplicationConfigData;

			// Reused in turn: it limits the incidences read, numbers the key nodes, then counts
			// PDC servers and ICCP servers.
			int counter = 0;
			if (treetype == TreeTypes.tree4_2nd_page_EventObjects)
			{
				// The new root is stored before the null check, so with no events the tree is just
				// this root.
				this.tree4_2nd_page_EventObjects = new TreeNode<Leaf>();
				this.tree4_2nd_page_EventObjects.Node = new Leaf(TreeTypes.tree4_2nd_page_EventObjects, null, null, 0);
				if (config.Evnts == null)
					return;
				// Maps each incidence key to the texts of all its incidences; within a key the
				// texts keep the order they were read in.
				Dictionary<String, List<String>> d = new Dictionary<String, List<String>>();
				foreach (SIncidence incidence in config.Evnts.Incidence)
				{
					// The check comes before the increment, so up to NoIncidenceKeys + 1 entries
					// are read: with NoIncidenceKeys = 2, counters 0, 1 and 2 pass and the fourth
					// entry stops the loop. Skipped InputCalc entries count too.
					if (counter > config.Evnts.NoIncidenceKeys) break;
					counter++;
					// Substring match: an element type that contains the InputCalc name anywhere
					// is left out of the tree.
					if (incidence.ElementType.IndexOf(PDP_CONFIG.tElementType.InputCalc.ToString()) >= 0) continue;
					if (!d.ContainsKey(incidence.Key))
						d[incidence.Key] = new List<String>();
					List<String> l = d[incidence.Key];
					l.Add(incidence.Text);
					// The list is already in the dictionary; this stores the same reference again.
					d[incidence.Key] = l;
				}
				counter = 0;
				// A single group node, id "0", named after the tree type, holds every key node.
				TreeNode<Leaf> tn = tree4_2nd_page_EventObjects.Add(
					new Leaf(TreeTypes.tree4_2nd_page_EventObjects, counter.ToString(m_Ci), TreeTypes.tree4_2nd_page_EventObjects.ToString(), 1));
				foreach (KeyValuePair<string, List<string>> pair in d)
				{
					String s = pair.Key;
					TreeNode<Leaf> tnSub = null;
					// A key that is not an enum name is retried without its first character, so
					// "XBO_alarm" would become "BO_alarm"; if that is not a name either, the key
					// is skipped.
					if (!Enum.IsDefined(typeof(PDP_CONFIG.tIncidenceKey), s))
					{
						if (s.Length > 1)
						{
							s = s.Substring(1);
							if (!Enum.IsDefined(typeof(PDP_CONFIG.tIncidenceKey), s)) continue;
						}
					}
					PDP_CONFIG.tIncidenceKey iKey = (PDP_CONFIG.tIncidenceKey)Enum.Parse(typeof(PDP_CONFIG.tIncidenceKey), s);

					// The listed keys get one leaf named after their first text; all other keys
					// get a leaf named after the key, with one child per text.
					switch (iKey)
					{
						case PDP_CONFIG.tIncidenceKey.A1SD_alarm:
						case PDP_CONFIG.tIncidenceKey.A1SDC_alarm:
						case PDP_CONFIG.tIncidenceKey.A1SDR_alarm:
						case PDP_CONFIG.tIncidenceKey.A2SD_alarm:
						case PDP_CONFIG.tIncidenceKey.A2SDC_alarm:
						case PDP_CONFIG.tIncidenceKey.A2SDR_alarm:
						case PDP_CONFIG.tIncidenceKey.BO_alarm:
						case PDP_CONFIG.tIncidenceKey.A1SD_remove:
						case PDP_CONFIG.tIncidenceKey.A1SDC_remove:
						case PDP_CONFIG.tIncidenceKey.A1SDR_remove:
						case PDP_CONFIG.tIncidenceKey.A2SD_remove:
						case PDP_CONFIG.tIncidenceKey.A2SDC_remove:
						case PDP_CONFIG.tIncidenceKey.A2SDR_remove:
						case PDP_CONFIG.tIncidenceKey.BO_remove:
						case PDP_CONFIG.tIncidenceKey.A1SD_reset:
						case PDP_CONFIG.tIncidenceKey.A1SDC_reset:
						case PDP_CONFIG.tIncidenceKey.A1SDR_reset:
						case PDP_CONFIG.tIncidenceKey.A2SD_reset:
							{
								// Value always holds at least one text because a key is only
								// created while adding one. Only the default branch advances
								// counter, so this leaf takes the same id as the next grouped key.
								tnSub = tn.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, counter.ToString(m_Ci), pair.Value[0], 1));
								break;
							}
						default:
							{
								tnSub = tn.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, counter.ToString(m_Ci), s, 1));
								int _sub_counter = 0;
								foreach (String s2 in pair.Value)
								{
									// Each text becomes a level-2 leaf whose id is the element
									// type that DataDistributionData maps the text to, which may
									// be null.
									TreeNode<Leaf> tnSub2 = tnSub.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, ProjectService.DataDistributionData.GetElementType4Text(s2), s2, 2));
									_sub_counter++;
									// Numbers the level-3 children of this element leaf from 0.
									int part1_counter = 0;
									PDP_CONFIG.tElementType element;

									// just in case, that campares to older distribution version                        
									if (!Enum.IsDefined(typeof(PDP_CONFIG.tElementType), s2))
									{
										if ((ProjectService.DataDistributionData.GetElementType4Text(s2) == null) ||
											(!Enum.IsDefined(typeof(PDP_CONFIG.tElementType), ProjectService.DataDistributionData.GetElementType4Text(s2)))) continue;
										element = (PDP_CONFIG.tElementType)Enum.Parse(typeof(PDP_CONFIG.tElementType), ProjectService.DataDistributionData.GetElementType4Text(s2));
									}
									else element = (PDP_CONFIG.tElementType)Enum.Parse(typeof(PDP_CONFIG.tElementType), s2);

									// Each case lists the configured objects of that type as
									// level-3 leaves under the element leaf.
									switch (element)
									{
										// The first leaf carries the collection name and the ISD
										// names follow.
										case PDP_CONFIG.tElementType.ISD:
											{
												// Anzeige nur ISD                            
												tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), config.ISDsName, 3));
												part1_counter++;
												// The loop stops at the first null entry, so any
												// ISDs after a null are not listed.
												foreach (ISD isd in config.ISDs)
												{
													if (isd == null)
														break;
													tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), isd.Name, 3));
													part1_counter++;
												}
												part1_counter = 0;
												break;
											}
										case PDP_CONFIG.tElementType.ICCP:
											{
												// With no ICCP section, the element leaf is kept but
												// has no children; a section without servers gives
												// only its own name.
												if (config.iccp != null)
												{
													// für den 1. Eintrag
													tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), config.iccp.name, 3));
													part1_counter++;
													if (config.iccp.ICCPServer != null)
														foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer server in config.iccp.ICCPServer)
														{
															tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), server.name, 3));
															part1_counter++;
														}
													part1_counter = 0;
												}
												break;
											}
										// Both types list PMU device names, up to the first null,
										// with no collection-name leaf in front of them.
										case PDP_CONFIG.tElementType.PMU:
										case PDP_CONFIG.tElementType.PMUEntry:
											{
												foreach (PMUDev dev in config.PMUDevs)
												{
													if (dev == null)
														break;
													tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), dev.name, 3));
													part1_counter++;
												}
												part1_counter = 0;
												break;
											}
										// Uses the PDC server's name field, whereas the
										// communication tree shows PDCServerName.
										case PDP_CONFIG.tElementType.PDC:
											{
												foreach (PDCServer PDCServer in config.PDCServers)
												{
													if (PDCServer == null)
														break;
													tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), PDCServer.name, 3));
													part1_counter++;
												}
												part1_counter = 0;
												break;
											}
										// Only when a PSR section exists: its name first, then the
										// PSR names up to the first null.
										case PDP_CONFIG.tElementType.PSR:
											if (config.psrs != null)
											{
												tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), config.psrs.name, 3));
												part1_counter++;
												foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in config.psrs.PSR)
												{
													if (psr == null) break;
													tnSub2.Add(new Leaf(TreeTypes.tree4_2nd_page_EventObjects, part1_counter.ToString(CultureInfo.InvariantCulture), psr.name, 3));
													part1_counter++;
												}
												part1_counter = 0;
											}
											break;
										// These types, and any enum value not handled above, leave
										// the element leaf without children.
										case PDP_CONFIG.tElementType.InputCalc:
										case PDP_CONFIG.tElementType.Measurement:
											break;
									}
								}
								// Advanced once per grouped key, so those keys get ids 0, 1, 2 …
								// in the order the dictionary yields them.
								counter++;

								break;

							}
					}

				}
			}
			else
			{
				// The top-level order is PDC, ICCP, OPC. The OPC branch never gets children here. The roots
				// are named C37118, ICCP and OPC, the names TreeNodeHelper and ICCP_HELPER read in paths.
				this.bigtree4Communication = new TreeNode<Leaf>();
				// All three top-level nodes are level 0 and have no id.
				this.bigtree4Communication.Node = new Leaf(TreeTypes.bigtree4Communication, null, null, 0);

				TreeNode<Leaf> pdc = bigtree4Communication.Add(
					new Leaf(TreeTypes.PDCServer, null, TreeTypes.C37118.ToString(), 0));


				//Add ICCP part
				TreeNode<Leaf> iccpServer = bigtree4Communication.Add(
					new Leaf(TreeTypes.ICCPServer, null, TreeTypes.ICCP.ToString(), 0));

				//Add OPC part
				bigtree4Communication.Add(
					new Leaf(TreeTypes.OPCServer, null, TreeTypes.OPC.ToString(), 0));


				// From here counter counts PDC servers and builds the fallback names.
				counter = 0;



				//Add PDC part
				foreach (PDCServer PDCServer in config.PDCServers)
				{
					// As with incidences, NoPDCServers + 1 entries are taken: with NoPDCServers =
					// 1, servers 0 and 1 are added and the third stops the loop.
					if (config.NoPDCServers < counter) break;
					// The leaf id is the internal server ID; an empty name is replaced by the
					// position in brackets, so the third unnamed server shows as "[2]".
					TreeNode<Leaf> tnSub2 = pdc.Add(
					new Leaf(TreeTypes.PDCServer, PDCServer.internalPDCServerID.ToString(CultureInfo.InvariantCulture),
					(string.IsNullOrEmpty(PDCServer.PDCServerName)) ? counter.ToString("[0]", CultureInfo.InvariantCulture) : PDCServer.PDCServerName, 1));

					int subcounter = 0;
					// Bounded to NoPMUServers + 1 stations; the leaf id is the station's position,
					// not a server ID.
					foreach (PMUServer PMUServer in PDCServer.PMUServers)
					{
						// An empty station name falls back to the bracketed position in the same
						// way, for example "[0]".
						if (PDCServer.NoPMUServers < subcounter) break;
						tnSub2.Add(new Leaf(TreeTypes.PDCServer, subcounter.ToString(CultureInfo.InvariantCulture),
							(string.IsNullOrEmpty(PMUServer.stationName)) ? subcounter.ToString("[0]", CultureInfo.InvariantCulture) : PMUServer.stationName, 2));
						subcounter++;
					}
					counter++;
				}
				// From here counter counts ICCP servers for the "[n]" fallback names.
				counter = 0;

				//Add ICCP part
				if (config.iccp != null && config.iccp.ICCPServer != null)
					foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer server in config.iccp.ICCPServer)
					{
						// The server leaf's id is its iccpID; its name is the server name or, when
						// empty, the bracketed position.
						TreeNode<Leaf> tnSub = iccpServer.Add(new Leaf(TreeTypes.ICCPServer, server.iccpID.ToString(CultureInfo.InvariantCulture),
							(string.IsNullOrEmpty(server.name.ToString(CultureInfo.InvariantCulture))) ? counter.ToString("[0]", CultureInfo.InvariantCulture) : server.name.ToString(CultureInfo.InvariantCulture), 1));
						int ccbbcounter = 0;
						// Each ICCP server gets two fixed children, the server-objects node and
						// the event-objects node (Groupindication, so that ICCP\<server>\Groupindication
						// gives the server name to TreeNodeHelper.ExtractICCPServer). Both carry the server's iccpID.
						tnSub.Add(new Leaf(TreeTypes.ICCPServer, server.iccpID.ToString(CultureInfo.InvariantCulture), TreeTypes.ICCPServerObjects.ToString(), 2));
						if (server.ICCPServerData != null && server.ICCPServerData.ICCPServerObjects != null)
							foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject obj in server.ICCPServerData.ICCPServerObjects)
							{
								ccbbcounter++;
							}

						tnSub.Add(new Leaf(TreeTypes.ICCPServer, server.iccpID.ToString(CultureInfo.InvariantCulture), TreeTypes.Groupindication.ToString(), 2));
						if (server.ICCPServerData != null && server.ICCPServerData.ICCPServerEventObjects != null)
							foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in server.ICCPServerData.ICCPServerEventObjects)
							{
								ccbbcounter++;
							}


						counter++;
					}
			}
		}


		#endregion

		/// <summary>
		/// True only when the first regex match equals the whole name. The pattern matches runs of
		/// 1 to 32 letters, digits, '_' or '$', so "abc-def" first matches "abc" and fails, and a
		/// 40-letter name first matches 32 letters and fails. Null or empty gives false.
		/// </summary>
		public bool check4ValidName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			string expr = "([a-zA-Z0-9_$]{1,32})";
			RegexOptions options = RegexOptions.IgnoreCase;
			MatchCollection matches = Regex.Matches(name, expr, options);
			if (matches.Count < 1) return false;
			// Only the first match is looked at: it either ends the loop as equal or makes the
			// result false.
			foreach (Match match in matches)
			{
				if (match.Value == name) break;
				else return false;
			}
			return true;
		}




		#region Validation of single items

		/// <summary>
		/// Collects messages for one item picked by tree type and ID from DataDistributionData; an
		/// unmatched type or ID gives an empty list.
		/// </summary>
		public IEnumerable<ValidationInfo> Validate_item(TreeTypes tt, long ID)
		{
			List<ValidationInfo> valList = new List<ValidationInfo>();
			IConfigData config = ProjectService.DataDistributionData;
			switch (tt)
			{
				case TreeTypes.PDCServer:
					{
						// Starting at -1 and incrementing first lets positions 0 to NoPDCServers
						// through, the same NoPDCServers + 1 bound the communication tree uses.
						int counter = -1;
						foreach (PDCServer server in config.PDCServers)
						{
							counter++;
							if (counter > config.NoPDCServers) break;
							if (server.internalPDCServerID != ID) continue;
							// The result is read as bit flags: bit 0 for the local port, bit 1 for
							// the remote port, so 3 gives both errors.
							short res = server.ValidatePDCServer();
							if ((res & 0x1) != 0)
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution, " Local port number not between 1025 - 65535");
								valList.Add(vi);
							}
							if ((res & 0x2) != 0)
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution, " Remote port number not between 1025 - 65535");
								valList.Add(vi);
							}
							// Each duplicate check gets this server's internal ID as invariant
							// text along with the value being compared.
							if (config.PDCServerNameIsDuplicate(server.PDCServerName, server.internalPDCServerID.ToString(m_Ci)))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
								" Duplicate PDCServer-Name: " + server.PDCServerName);
								valList.Add(vi);
							}
							if (config.PDCInternalNameIsDuplicate(server.name, server.internalPDCServerID.ToString(m_Ci)))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
								"internal name of PDCServer is duplicate: " + server.name);
								valList.Add(vi);
							}
							if (config.PDCServerIDIsDuplicate(server.PDCServerID.ToString(m_Ci), server.internalPDCServerID.ToString(m_Ci)))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
								"ID of PDCServer is duplicate: " + server.PDCServerID.ToString(m_Ci));
								valList.Add(vi);
							}
							// Identical addresses are only a warning, unlike the errors above.
							if (config.Remote_identical_2_LocalAddress(server.internalPDCServerID.ToString(m_Ci)))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Warning, eValidationTopic.DataDistribution,
								" Remote and Local Address are identical: " + server.PDCServerName);
								valList.Add(vi);
							}

							// PMU_counter is the station's position, passed to the duplicate
							// checks; subcounter bounds the loop to NoPMUServers + 1 stations.
							int PMU_counter = 0;
							int subcounter = -1;
							foreach (PMUServer PMUServer in server.PMUServers)
							{
								subcounter++;
								if (subcounter > server.NoPMUServers) break;
								if (config.PMUStationNameIsDuplicate(PMUServer.stationName, server.internalPDCServerID.ToString(m_Ci), PMU_counter.ToString(m_Ci)))
								{
									ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format(m_Ci, " Dupliate PMUServer Name PDC-Server: {0} Stationname: {1} ", server.PDCServerName, PMUServer.stationName));
									valList.Add(vi);
								}
								if (config.PMUServerIDIsDuplicate(server.internalPDCServerID.ToString(m_Ci), PMUServer.PMUServerID.ToString(m_Ci), PMU_counter.ToString(m_Ci)))
								{
									ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format(m_Ci, " Dupliate PMUServerID PDC-Server: {0} Stationname: {1}", server.PDCServerName, PMUServer.stationName));
									valList.Add(vi);
								}

								// Bounded to NoMeasurementChannels + 1 channels, in the same way
								// as the loops above.
								int MC_counter = -1;
								foreach (PMUServerMC MC in PMUServer.PMUServerMCs)
								{
									MC_counter++;
									if (MC_counter > PMUServer.NoMeasurementChannels) break;
									// A refID of 0 gets its own message; IsValid would also reject
									// it, but with the wording about a missing element.
									if (MC.refID == 0)
									{
										ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution, " (Communication) '0' is an invalid value. ");
										valList.Add(vi);
									}
									else if (!IsValid(MC.refID))
									{
										ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
										" (Communication) The element you are referring to no longer exists. " + MC.refID.ToString(m_Ci));
										valList.Add(vi);
									}
								}
								PMU_counter++;
							}
							// Only the first server with the requested ID is validated.
							break;
						}
						break;
					}
				// Both types are handled alike. Servers without data or event objects are skipped
				// before the ID is compared, so such a server gets no name checks here.
				case TreeTypes.ICCPServer:
				case TreeTypes.ICCPServerEventObjects:
					if (config.iccp != null && config.iccp.ICCPServer != null)
						foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer server in config.iccp.ICCPServer)
						{
							if (server.ICCPServerData == null) continue;
							if (server.ICCPServerData.ICCPServerEventObjects == null) continue;
							if (server.iccpID != ID) continue;

							// Keys are object names with '*' trimmed from both ends, so "*A" and
							// "A*" count as duplicates; every later occurrence gives one error.
							// Null names are left out of this check.
							Dictionary<String, String> tmp = new Dictionary<string, string>();
							foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject Eventobj in server.ICCPServerData.ICCPServerEventObjects)
							{
								if (Eventobj.objectName != null)
								{
									if (tmp.ContainsKey(Eventobj.objectName.Trim('*')))
									{
										ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution, "Duplicate name not allowed. " + Eventobj.objectName);
										valList.Add(vi);
									}
									else
										tmp[Eventobj.objectName.Trim('*')] = Eventobj.objectName;
								}

							}
							// Eight name fields are checked one by one, and each failure adds the
							// same message.
							if (!check4ValidName(server.alternateRemoteARName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.fourthRemoteARName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.localArName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.localDomainName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.name))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.primaryRemoteARName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.remoteDomainName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}
							if (!check4ValidName(server.thirdRemoteARName))
							{
								ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
									String.Format("Illegal character in name. Have a look at first page of ICCP (red fields) .  Use only valid ICCP names (max 32 char)."));
								valList.Add(vi);
							}

							if (server.ICCPServerData == null) break;
							if (server.ICCPServerData.ICCPServerEventObjects != null)
								foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in server.ICCPServerData.ICCPServerEventObjects)
								{
									// A null object name fails check4ValidName, so it is reported
									// here even though the duplicate check above skipped it.
									if (!check4ValidName(obj.objectName))
									{
										ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
											String.Format("Illegal character in name (\"{0}\") of  Server {1}(\"{2}\")  Use only valid ICCP names (max 32 char).",
											obj.objectName, server.name, TreeTypes.tree4_2nd_page_EventObjects));
										valList.Add(vi);
									}
								}

							// Without server objects the loop below is skipped and validation of
							// this server ends.
							if (server.ICCPServerData.ICCPServerObjects == null) break;
							foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject obj in server.ICCPServerData.ICCPServerObjects)
							{
								if (!check4ValidName(obj.objectName))
								{
									ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
										String.Format("Illegal character in name (\"{0}\") of  Server {1}(\"{2}\") Use only valid ICCP names (max 32 char).",
										obj.objectName, server.name, TreeTypes.ICCPServerObjects));
									valList.Add(vi);
								}
							}
							// Stops after the first server whose iccpID matches.
							break;
						}
					break;

				// Only the OPC DA server's port is checked here; the ID is not used.
				case TreeTypes.OPCServer:
					if (config.opc != null && config.opc.OPCDAServer != null)
					{
						ushort port = 0;
						// A failed parse leaves port at 0, so non-numbers, negatives and values
						// over 65535 such as "70000" all give the error, as do 0 to 1024, for
						// example "80".
						if (UInt16.TryParse(config.opc.OPCDAServer.port, out port))
						{
							if ((65535 < port) || (1025 > port))
								port = 0;
						}
						if (port == 0)
						{
							ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution, " Port number not between 1025 - 65535");
							valList.Add(vi);
						}
					}
					break;
			}
			return valList;
		}

		#endregion
		#region IValidator Member
		/// <summary>
		/// With data loaded, the messages come in three groups: ICCP servers first, then PDC
		/// servers, then OPC.
		/// </summary>
		public IEnumerable<ValidationInfo> Validate()
		{
			IConfigData config = ProjectService.DataDistributionData;
			List<ValidationInfo> valList = new List<ValidationInfo>();
			// Reused for each Validate_item call; its items are copied into valList.
			IEnumerable<ValidationInfo> valList2 = new List<ValidationInfo>();

			if (config == null)
			{
				// A project without data-distribution data gives this single Info message and
				// nothing else.
				ValidationInfo vi = new ValidationInfo(eValidationMsgType.Info, eValidationTopic.DataDistribution, "No Data is loaded");
				valList.Add(vi);
				return valList;
			}

			if (config.iccp != null && config.iccp.ICCPServer != null)
				foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer server in config.iccp.ICCPServer)
				{
					// Only servers that have event objects are passed on, which matches the
					// servers Validate_item actually checks.
					if (server.ICCPServerData == null) continue;
					if (server.ICCPServerData.ICCPServerEventObjects != null)
					{
						valList2 = Validate_item(TreeTypes.ICCPServerEventObjects, server.iccpID);
						foreach (ValidationInfo vi in valList2)
						{
							valList.Add(vi);
						}
					}
				}

			{
				// The same NoPDCServers + 1 bound as in Validate_item selects which internal IDs
				// are checked.
				int counter = -1;
				foreach (PDCServer server in config.PDCServers)
				{
					counter++;
					if (counter > config.NoPDCServers) break;
					valList2 = Validate_item(TreeTypes.PDCServer, server.internalPDCServerID);
					foreach (ValidationInfo vi in valList2)
					{
						valList.Add(vi);
					}
				}
			}

			if (config.opc != null && config.opc.OPCDAServer != null)
			{
				// The OPC branch of Validate_item ignores the ID, so 0 is passed.
				valList2 = Validate_item(TreeTypes.OPCServer, 0);
				foreach (ValidationInfo vi in valList2)
				{
					valList.Add(vi);
				}

				// A missing item list and null items are skipped. An item is reported when its
				// refID resolves to no measurement name.
				foreach (PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem item in config.opc.OPCDAServer.OPCDAItems ?? new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[0])
				{
					if (item != null)
					{
						// The name is looked up in DataDistributionData; null or empty means the
						// refID is reported.
						String name = config.GetNameOfMeasurement(item.refID);
						if (string.IsNullOrEmpty(name))
						{
							ValidationInfo vi = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.DataDistribution,
								item.refID.ToString(m_Ci) + " refers to non existing element in OPC ");
							valList.Add(vi);
						}
					}
				}
			}
			return valList;
		}
		#endregion
		/// <summary>
		/// Reads ApplicationConfigData: it searches measurements, then calculations, each bounded
		/// to its count + 1 entries, and returns true on the first ID match. 0 is never valid.
		/// </summary>
		public bool IsValid(uint refid)
		{
			if (refid == 0)
				return false;
			IConfigData config = ProjectService.ApplicationConfigData;
			//  test on Measurements
			int counter = -1;
			foreach (Measurement item in config.Measurements)
			{
				counter++;
				if (counter > config.NoMeasurements) break;
				if (item.ID == refid)
					return true;
			}
			//  test on Calculations
			counter = -1;
			foreach (Calculation item in config.Calculations)
			{
				counter++;
				if (counter > config.NoCalculations) break;
				if (item.ID == refid)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Injected by CompositeUI. Every assignment registers this instance with the new service,
		/// so Validate runs whenever that service validates.
		/// </summary>
		[ServiceDependency]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IValidationService ValidationService
		{
			set { _ValidatorService = value; _ValidatorService.AddValidator(this); }
		}

		/// <summary>
		/// Injected by CompositeUI; the tree, validation and lookup methods all need it set first.
		/// </summary>
		[ServiceDependency]
		public IProjectService ProjectService
		{
			get { return _ProjectService; }
			set { _ProjectService = value; }
		}



		/// <summary>
		/// A serializable pair of strings; ToString joins data and type with no separator, so "ab"
		/// and "X" give "abX".
		/// </summary>
		[Serializable]
		public class Element
		{
			public Element(string Data, string Type)
			{
				data = Data;
				type = Type;
			}
			/// <summary>
			/// Copies both fields from o; since strings are immutable, the copy can't be changed
			/// through the original.
			/// </summary>
			public Element(Element o)
			{
				data = o.data;
				type = o.type;
			}
			public string data;
			public string type;

			public override string ToString()
			{
				return data + type;
			}

			/// <summary>
			/// Returns a new Element with the same two string values, typed as object.
			/// </summary>
			public object CreateDeepCopy()
			{
				return new Element(data, type);
			}
		}
	}
}
