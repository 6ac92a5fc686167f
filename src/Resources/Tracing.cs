/*
 * Holds the log texts of an upload handler's request pipeline as constants behind read-only static
 * properties, with no state and no call order. Most entries are message templates whose {n} slots
 * String.Format fills. The SCOP_ entries are short scope labels. Message codes share
 * hundred-blocks with the scopes whose text they match: SCOP_00400 reads "GET execution pipeline",
 * and INFO_00400 through VERB_00419 describe GET work. A template must get at least as many
 * arguments as its highest slot index plus one, because String.Format throws FormatException
 * otherwise.
 */
namespace Backload.Resources
{
    /// <summary>
    ///Contains resources
    ///* VERSION -> Plugin version
    /// * VERB -> Verbose 
    /// * INFO -> Information
    /// * WARN -> Warning
    /// * ERR -> Error
    /// * SCOP -> Scope
    /// * CRIT -> Critical
    /// * each number represents format value
    /// * 0 --> boundary
    /// * 1 --> format object
    /// * 2 --> further formatting infos
    /// * 3 --> enviroment info
    /// * 4 --> plugin/library instance name
    /// * 5 ...
    /// </summary>
    internal static class Tracing
    {
        /// <summary>
        /// Returned by Version. It is kept apart from Plugin's version constant, and the two values
        /// differ here.
        /// </summary>
        const string _version = "2.2.7.0.0012";

        public static string Version
        {
            get { return _version; }
        }

        //Single messages
        const string _warn_0141270 = "Could not load or create thumbnail data for file {0}.";
         /// <summary>
         /// Takes one argument, the file at {0}. WARN_0142170 covers the wider case of image or
         /// thumbnail processing failing and takes the same single argument.
         /// </summary>
         public static string WARN_0141270
        {
            get { return _warn_0141270; }
        }
                  
        const string _warn_0142170 = "Failed to process image or thumbnail for file {0}.";
        public static string WARN_0142170
        {
            get { return _warn_0142170; }
        }
        
        /// <summary>
        /// {0} is printed in brackets after the sentence. The limit itself is not part of this
        /// text; VERB_01406 reports it as its second argument.
        /// </summary>
        const string _warn_0140870 = "File not loaded due to max file size restriction ({0}).";
        public static string WARN_0140870
        {
            get { return _warn_0140870; }
        }
        
        /// <summary>
        /// Has no slots, so it names no file. Per-file detail comes from ERR__0162180, which takes
        /// the file and the storage location.
        /// </summary>
        const string _warn_0069880 = "Error(s) occurred while storing files.";
        public static string WARN_0069880
        {
            get { return _warn_0069880; }
        }
        
        /// <summary>
        /// INFO_00015, INFO_00016 and WARN_0001570 give start, finish and failure for the same
        /// step. Only the failure message has a slot, for the reason.
        /// </summary>
        const string _info_00015 = "Creation of extensibility environment started.";
        public static string INFO_00015
        {
            get { return _info_00015; }
        }

        const string _info_00016 = "Creation of extensibility environment finished.";
        public static string INFO_00016
        {
            get { return _info_00016; }
        }

        const string _warn_0001570 = "Creation of extensibility environment failed ({0}).";
        public static string WARN_0001570
        {
            get { return _warn_0001570; }
        }

        const string _verb_00013 = "Service Hub started.";
        public static string VERB_00013
        {
            get { return _verb_00013; }
        }


        /// <summary>
        /// VERB_00017 opens plugin attachment and WARN_0001770 reports its failure with the reason
        /// at {0}.
        /// </summary>
        const string _verb_00017 = "Attaching plugins.";
        public static string VERB_00017
        {
            get { return _verb_00017; }
        }

        const string _warn_0001770 = "Attaching of plugins failed ({0}).";
        public static string WARN_0001770
        {
            get { return _warn_0001770; }
        }

        /// <summary>
        /// A label rather than a sentence, like every SCOP_ entry. It has no slots.
        /// </summary>
        const string _scop_00000 = "Starting Process";
        public static string SCOP_00000
        {
            get { return _scop_00000; }
        }

        const string _verb_00100 = "Environment initialization process started.";
        public static string VERB_00100
        {
            get { return _verb_00100; }
        }

        /// <summary>
        /// Has no slots. VERB_00103 and VERB_00104 give the two outcomes this check can report:
        /// files modified (or headers unavailable), and files not modified.
        /// </summary>
        const string _verb_00101 = "Check if files have been modified or if we can a 304 status code";
        public static string VERB_00101
        {
            get { return _verb_00101; }
        }

        const string _verb_00103 = "Environment initialization process finished. File(s) modified or headers not available.";
        public static string VERB_00103
        {
            get { return _verb_00103; }
        }

        const string _verb_00104 = "Environment initialization process finished. File(s) not modified.";
        public static string VERB_00104
        {
            get { return _verb_00104; }
        }

        /// <summary>
        /// Has no slots, because it only states that defaults were used. ERR__0000280 carries the
        /// reason the custom configuration failed to load.
        /// </summary>
        const string _warn_0000270 = "Default configuration settings loaded, because the custom configuration could not be loaded. Please check the your config file.";
        public static string WARN_0000270
        {
            get { return _warn_0000270; }
        }

        /// <summary>
        /// {0} names the component in INFO_00000, INFO_00005, INFO_00010 and INFO_00020 alike.
        /// Passing the same value lets the start and finish lines of static and instance
        /// initialization be matched to each other.
        /// </summary>
        const string _info_00005 = "Backload component ({0}): Static initialization process finished with success.";
        public static string INFO_00005
        {
            get { return _info_00005; }
        }

        const string _info_00200 = "Execution pipeline started.";
        public static string INFO_00200
        {
            get { return _info_00200; }
        }

        /// <summary>
        /// Preflight texts sit in the 002xx block. VERB_00201 marks the start, VERB_00202 and
        /// VERB_00203 take the origin and method header values, WARN_0020270 and WARN_0020370
        /// reject those values, and VERB_00210 takes the resulting HTTP status code.
        /// </summary>
        const string _verb_00202 = "CORS preflight request evaluate origin header ({0}).";
        public static string VERB_00202
        {
            get { return _verb_00202; }
        }

        /// <summary>
        /// Checks on ordinary CORS requests use the 003xx block. WARN_0031170 takes the origin,
        /// WARN_0031270 the method, WARN_0031370 has no slot, and VERB_00319 takes the origin on
        /// success.
        /// </summary>
        const string _verb_00310 = "Check permissions for CORS request.";
        public static string VERB_00310
        {
            get { return _verb_00310; }
        }

        const string _warn_0031170 = "CORS request from origin domain not allowed ({0}).";
        public static string WARN_0031170
        {
            get { return _warn_0031170; }
        }

        const string _verb_00203 = "CORS preflight request evaluate method header ({0}).";
        public static string VERB_00203
        {
            get { return _verb_00203; }
        }

        const string _warn_0031270 = "CORS request method not allowed( {0}).";
        public static string WARN_0031270
        {
            get { return _warn_0031270; }
        }

        const string _warn_0031370 = "CORS request needs to be authenticated.";
        public static string WARN_0031370
        {
            get { return _warn_0031370; }
        }

        const string _verb_00210 = "CORS preflight request handling finished with HTTP status code {0}.";
        public static string VERB_00210
        {
            get { return _verb_00210; }
        }

        const string _warn_0020270 = "CORS preflight request origin domain not allowed ({0}).";
        public static string WARN_0020270
        {
            get { return _warn_0020270; }
        }

        const string _warn_0020370 = "CORS preflight request method not allowed ({0}).";
        public static string WARN_0020370
        {
            get { return _warn_0020370; }
        }

        /// <summary>
        /// Takes the client IP at {0}. It is the only STOP_ entry in this class.
        /// </summary>
        const string _stop_00003 = "Trace incoming request from IP {0} finished.";
        public static string STOP_00003
        {
            get { return _stop_00003; }
        }

        /// <summary>
        /// The scope labels SCOP_00100 to SCOP_00800 step by 100. The messages whose codes fall in
        /// each block describe work in that scope, for example INFO_00500 to INFO_00599 for DELETE.
        /// </summary>
        const string _scop_00100 = "Initialization";
        public static string SCOP_00100
        {
            get { return _scop_00100; }
        }

        const string _scop_00200 = "Execution pipeline";
        public static string SCOP_00200
        {
            get { return _scop_00200; }
        }

        const string _scop_00300 = "Permission Manager";
        public static string SCOP_00300
        {
            get { return _scop_00300; }
        }

        const string _scop_00400 = "GET execution pipeline";
        public static string SCOP_00400
        {
            get { return _scop_00400; }
        }

        const string _scop_00500 = "DELETE execution pipeline";
        public static string SCOP_00500
        {
            get { return _scop_00500; }
        }

        const string _scop_00600 = "POST execution pipeline";
        public static string SCOP_00600
        {
            get { return _scop_00600; }
        }

        const string _scop_00700 = "Create response";
        public static string SCOP_00700
        {
            get { return _scop_00700; }
        }

        const string _verb_00012 = "Finished building context";
        public static string VERB_00012
        {
            get { return _verb_00012; }
        }

        /// <summary>
        /// VERB_00011 and VERB_00012 mark the start and end of building the context. Neither takes
        /// arguments.
        /// </summary>
        const string _verb_00011 = "Start building context";
        public static string VERB_00011
        {
            get { return _verb_00011; }
        }

        /// <summary>
        /// The text is identical to VERB_03200, so only the code used tells the two apart in
        /// output.
        /// </summary>
        const string _verb_00102 = "Executing registered event handlers (IncomingRequestStarted).";
        public static string VERB_00102
        {
            get { return _verb_00102; }
        }

        const string _verb_00199 = "Environment initialization with success.";
        public static string VERB_00199
        {
            get { return _verb_00199; }
        }

        const string _verb_00201 = "CORS preflight request handling started.";
        public static string VERB_00201
        {
            get { return _verb_00201; }
        }

        /// <summary>
        /// Takes the preflight origin at {0}. The text states that no further processing follows.
        /// </summary>
        const string _verb_00014 = "CORS preflight request from origin {0}. No further processing.";
        public static string INFO_00014
        {
            get { return _verb_00014; }
        }

        /// <summary>
        /// VERB_00304 announces the check and WARN_0030670 gives the denial. The denial has no
        /// slots, so it does not name the missing value.
        /// </summary>
        const string _verb_00304 = "Check if objectContext needs to be set.";
        public static string VERB_00304
        {
            get { return _verb_00304; }
        }
        const string _warn_0030670 = "ObjectContext parameter must be present in request, but is missing.Access denied.";
        public static string WARN_0030670
        {
            get { return _warn_0030670; }
        }
        /// <summary>
        /// VERB_00301 and WARN_0030270 are another check-and-deny pair with no slots.
        /// </summary>
        const string _verb_00301 = "Check if integrated controller is enabled.";
        public static string VERB_00301
        {
            get { return _verb_00301; }
        }
        const string _warn_0030270 = "Integrated handler disabled in configuration.Access denied.";
        public static string WARN_0030270
        {
            get { return _warn_0030270; }
        }

        /// <summary>
        /// The check text speaks of the current HTTP method in general, but the only denial text
        /// here, WARN_0030870, is for DELETE.
        /// </summary>
        const string _verb_00307 = "Check if current HTTP method is enabled in config.";
        public static string VERB_00307
        {
            get { return _verb_00307; }
        }

        const string _warn_0030870 = "Delete method is disabled in configuration.Access denied.";
        public static string WARN_0030870
        {
            get { return _warn_0030870; }
        }

        const string _info_00000 = "Backload component ({0}): Static initialization process started.";
        public static string INFO_00000
        {
            get { return _info_00000; }
        }

        /// <summary>
        /// {0} carries the reason the configuration failed to load. WARN_0000270 reports the
        /// resulting fallback to defaults.
        /// </summary>
        const string _err__0000280 = "Backload configuration could not be loaded({0}).";
        public static string ERR__0000280
        {
            get { return _err__0000280; }
        }

        const string _info_00010 = "Backload component ({0}): Instance initialization started.";
        public static string INFO_00010
        {
            get { return _info_00010; }
        }

        const string _info_00020 = "Backload component ({0}):Instance initialization finished with success.";
        public static string INFO_00020
        {
            get { return _info_00020; }
        }

        /// <summary>
        /// INFO_00300 and INFO_00399 open and close the configuration security checks. The 003xx
        /// codes between them cover the individual checks.
        /// </summary>
        const string _info_00300 = "Initial configuration security checks started.";
        public static string INFO_00300
        {
            get { return _info_00300; }
        }

        const string _info_00399 = "Initial configuration security checks passed with success.";
        public static string INFO_00399
        {
            get { return _info_00399; }
        }

        /// <summary>
        /// VERB_00350, VERB_00352 and VERB_00354 trace authorization from start to success.
        /// WARN_0035170 and WARN_0035470, near the end of the class, cover a failed role lookup and
        /// a denied request.
        /// </summary>
        const string _verb_00350 = "Authorization manager started.";
        public static string VERB_00350
        {
            get { return _verb_00350; }
        }

        const string _verb_00352 = "Check if request can be authorized";
        public static string VERB_00352
        {
            get { return _verb_00352; }
        }

        const string _verb_00354 = "Request authorized with success.";
        public static string VERB_00354
        {
            get { return _verb_00354; }
        }

        /// <summary>
        /// INFO_00400 starts GET. INFO_00499 closes it with the number of files found at {0}, and
        /// ERR__0040380 takes the exception detail when GetFiles fails.
        /// </summary>
        const string _info_00400 = "Execution of core GET method started.";
        public static string INFO_00400
        {
            get { return _info_00400; }
        }

        /// <summary>
        /// {0} takes the directory. VERB_00409 later reports how many files that call returned.
        /// </summary>
        const string _verb_00401 = "Core GetFiles method started for directory {0}.";
        public static string VERB_00401
        {
            get { return _verb_00401; }
        }

        /// <summary>
        /// VERB_00404, VERB_00406 and VERB_00407 have no slots. They note options of the request
        /// rather than per-file events.
        /// </summary>
        const string _verb_00404 = "Retrieve original file names";
        public static string VERB_00404
        {
            get { return _verb_00404; }
        }

        const string _verb_00406 = "Base64 encoding for files requested";
        public static string VERB_00406
        {
            get { return _verb_00406; }
        }

        const string _verb_00407 = "Base64 encoding for thumbnail requested";
        public static string VERB_00407
        {
            get { return _verb_00407; }
        }

        const string _verb_00409 = "Core GetFiles method returned {0} file(s).";
        public static string VERB_00409
        {
            get { return _verb_00409; }
        }

        const string _info_00499 = "Core GET method executed with success. {0} File(s) found.";
        public static string INFO_00499
        {
            get { return _info_00499; }
        }

        const string _err__0040380 = "Exception occurred in core GetFiles method({0}).";
        public static string ERR__0040380
        {
            get { return _err__0040380; }
        }

        /// <summary>
        /// Both not-found texts take the file at {0}. The thumbnail form covers a thumbnail that
        /// was missing and one that could not be created.
        /// </summary>
        const string _warn_0041370 = "Requested file not found {0}.";
        public static string WARN_0041370
        {
            get { return _warn_0041370; }
        }
        
        const string _warn_0041371 = "Requested thumbnail not found/created {0}.";
        public static string WARN_0041371
        {
            get { return _warn_0041371; }
        }

        /// <summary>
        /// VERB_00411, VERB_00412, VERB_00413 and VERB_00419 mirror the multi-file GET texts for a
        /// single file. The count is still an argument, so a single result prints "returned 1
        /// file(s)."
        /// </summary>
        const string _verb_00411 = "Core GetFile method started for a single file {0}.";
        public static string VERB_00411
        {
            get { return _verb_00411; }
        }

        const string _verb_00412 = "File (bytes) requested for file {0}.";
        public static string VERB_00412
        {
            get { return _verb_00412; }
        }

        const string _verb_00413 = "Thumbnail (bytes) requested for file {0}.";
        public static string VERB_00413
        {
            get { return _verb_00413; }
        }

        const string _verb_00419 = "Core GetFile method returned {0} file(s).";
        public static string VERB_00419
        {
            get { return _verb_00419; }
        }

        /// <summary>
        /// INFO_00500 starts DELETE. INFO_00599 closes it with the deleted count at {0}, and
        /// WARN_0059870 takes the error detail when it ends with errors.
        /// </summary>
        const string _info_00500 = "Execution of core DELETE files method started.";
        public static string INFO_00500
        {
            get { return _info_00500; }
        }

        /// <summary>
        /// Exposed as WARN_0052070 and takes the file at {0}.
        /// </summary>
        const string _err__0052070 = "File to delete not found ({0}).";
        public static string WARN_0052070
        {
            get { return _err__0052070; }
        }
        
        /// <summary>
        /// Deletion has three stages with a step text and a failure text each. The file uses
        /// VERB_00510 and ERR__0520080, the chunk directory VERB_00511 and WARN_0053070, and
        /// supporting files VERB_00513 and WARN_0058070.
        /// </summary>
        const string _verb_00510 = "Delete file from storage ({0}).";
        public static string VERB_00510
        {
            get { return _verb_00510; }
        }

        const string _err__0520080 = "Exception occurred while deleting file {0}.";
        public static string ERR__0520080
        {
            get { return _err__0520080; }
        }

        const string _verb_00511 = "Delete chunk directory from storage ({0}).";
        public static string VERB_00511
        {
            get { return _verb_00511; }
        }

        const string _warn_0053070 = "Exception while deleting directory: {0}.";
        public static string WARN_0053070
        {
            get { return _warn_0053070; }
        }

        const string _verb_00513 = "Deleting supporting files (thumbnails/mapping)";
        public static string VERB_00513
        {
            get { return _verb_00513; }
        }

        const string _warn_0058070 = "Exception while deleting supporting files ({0}).";
        public static string WARN_0058070
        {
            get { return _warn_0058070; }
        }

        const string _info_00599 = "Core DELETE method executed with success. {0} file(s) deleted.";
        public static string INFO_00599
        {
            get { return _info_00599; }
        }

        const string _warn_0059870 = "Core delete method finished with errors ({0}).";
        public static string WARN_0059870
        {
            get { return _warn_0059870; }
        }

        /// <summary>
        /// INFO_00600 starts POST and INFO_00699 closes it with the stored count at {0}.
        /// WARN_0060370 has no slots and reports that the request carried no file.
        /// </summary>
        const string _info_00600 = "Execution of core POST method started.";
        public static string INFO_00600
        {
            get { return _info_00600; }
        }
        const string _warn_0060370 = "File not found in AJAX request.";
        public static string WARN_0060370
        {
            get { return _warn_0060370; }
        }

        const string _verb_00601 = "Get file meta data from request ({0}).";
        public static string VERB_00601
        {
            get { return _verb_00601; }
        }

        /// <summary>
        /// Takes three arguments: name, type and size. For example, ("a.jpg", "image/jpeg", 1024)
        /// prints "Found file  a.jpg (type: image/jpeg, size: 1024).", including the double space
        /// the text contains.
        /// </summary>
        const string _verb_00602 = "Found file  {0} (type: {1}, size: {2}).";
        public static string VERB_00602
        {
            get { return _verb_00602; }
        }

        const string _warn_0060570 = "Chunked uploads are not supported in this edition.";
        public static string WARN_0060570
        {
            get { return _warn_0060570; }
        }

        const string _verb_00605 = "Ensure folder structure is created";
        public static string VERB_00605
        {
            get { return _verb_00605; }
        }

        /// <summary>
        /// {0} takes the exception detail for the folder step that VERB_00605 announces.
        /// </summary>
        const string _err__0163180 = "Exception while creating folder structure: {0}.";
        public static string ERR__0163180
        {
            get { return _err__0163180; }
        }

        const string _verb_00615 = "File processing started for file {0}.";
        public static string VERB_00615
        {
            get { return _verb_00615; }
        }
        
        const string _verb_00650 = "Thumbnail processing started for file {0}.";
        public static string VERB_00650
        {
            get { return _verb_00650; }
        }
        /// <summary>
        /// VERB_00655 and WARN_0065470 take the same two arguments, file then source location. The
        /// warning form can therefore reuse the normal path's argument list.
        /// </summary>
        const string _verb_00655 = "Load content type thumbnail for file {0} from {1}";
        public static string VERB_00655
        {
            get { return _verb_00655; }
        }
                
        const string _warn_0065470 = "Thumbnail creation failed, loading content type thumbnail for file {0} from {1}.";
        public static string WARN_0065470
        {
            get { return _warn_0065470; }
        }
      
        const string _err__0140980 = "Exception occurred while reading the file {0}.";
        public static string ERR__0140980
        {
            get { return _err__0140980; }
        }
               
        /// <summary>
        /// Takes the file at {0} and the storage location at {1}, in the same order as VERB_01620
        /// and VERB_01621.
        /// </summary>
        const string _err__0162180 = "Exception occurred while storing file {0} to storage location({1}).";
        public static string ERR__0162180
        {
            get { return _err__0162180; }
        }
        
        const string _info_00700 = "Generating response based on type of request.";
        public static string INFO_00700
        {
            get { return _info_00700; }
        }

        /// <summary>
        /// VERB_00701, VERB_00702 and WARN_0070270 each take the client-side plugin name at {0}.
        /// The warning states that the response is null.
        /// </summary>
        const string _verb_00701 = "Formatting result for the  {0} client side plugin";
        public static string VERB_00701
        {
            get { return _verb_00701; }
        }

        const string _verb_00702 = "JsonResult generated for client side plugin: {0}.";
        public static string VERB_00702
        {
            get { return _verb_00702; }
        }

        /// <summary>
        /// Takes two arguments, the file at {0} and a bracketed detail at {1}.
        /// </summary>
        const string _verb_00705 = "Creating file data (bytes) result for {0} ({1}).";
        public static string VERB_00705
        {
            get { return _verb_00705; }
        }
        
        const string _warn_0070270 = "Error while creating response object for  {0} plugin.Return null.";
        public static string WARN_0070270
        {
          get { return _warn_0070270;}          
        }
        
        /// <summary>
        /// INFO_00799 takes only the HTTP status. WARN_0099970 takes the status at {0} and a
        /// bracketed detail at {1}.
        /// </summary>
        const string _info_00799 = "Response object created. Execution pipeline returns with HTTP status {0}.";
        public static string INFO_00799
        {
          get { return _info_00799;}          
        }                

        const string _warn_0099970 = "Execution pipeline ended with HTTP status {0} ({1}).";
        public static string WARN_0099970
        {
          get { return _warn_0099970;}          
        }

        const string _verb_01420 = "Base64 encoded data URL created.";
        public static string VERB_01420
        {
          get { return _verb_01420; }          
        }

        /// <summary>
        /// Takes two arguments: the number of files at {0} and the enforced maximum file size at
        /// {1}. WARN_0140870 is the per-file notice when that limit turns a file away.
        /// </summary>
        const string _verb_01406 = "Load  {0} file(s) into memory, Enforce max. file size is {1}.";
        public static string VERB_01406
        {
          get { return _verb_01406;}          
        }        

        /// <summary>
        /// VERB_01410 starts loading thumbnail data for the file at {0}. VERB_01411 reports success
        /// and WARN_0141270 failure, each with the same single argument.
        /// </summary>
        const string _verb_01410 = "Load thumbnail data for file  {0}.";
        public static string VERB_01410
        {
          get { return _verb_01410;}          
        }

        const string _verb_01411 = "Thumbnail data loaded or created successfully for file {0}.";
        public static string VERB_01411
        {
          get { return _verb_01411;}          
        }

        const string _verb_01602 = "Loading file from storage into a byte array( {0}).";
        public static string VERB_01602
        {
          get { return _verb_01602;}          
        }

        /// <summary>
        /// Takes three arguments: width, height and resize mode. For example, (80, 60, "fit")
        /// prints "Resize image to width 80px and height 60px (mode: fit)."
        /// </summary>
        const string _verb_02604 = "Resize image to width {0}px and height {1}px (mode: {2}).";
        public static string VERB_02604
        {
          get { return _verb_02604;}          
        }

        /// <summary>
        /// Of the CRIT_ texts, CRIT_0000098 and CRIT_0000990 have no slots, while CRIT_0000099
        /// takes exception detail at {0}.
        /// </summary>
        const string _crit_0000098 = "Handler physical path information not valid.";
        public static string CRIT_0000098
        {
            get { return _crit_0000098; }
        }

        const string _crit_0000990 = "License data not valid.";
        public static string CRIT_0000990
        {
            get { return _crit_0000990; }
        }

        const string _crit_0000099 = "File handler general exception: {0}";
        public static string CRIT_0000099
        {
            get { return _crit_0000099; }
        }


        const string _verb_01621 = "Save thumbnail for file {0} to storage location ({1})";
        public static string VERB_01621
        {
          get { return _verb_01621;}          
        }

        /// <summary>
        /// VERB_01630, VERB_01620, VERB_01621 and VERB_01640 all take the file first and a location
        /// second. For VERB_01640 the second argument is the copy destination.
        /// </summary>
        const string _verb_01630 = "Save mapping file for {0} ({1}).";
        public static string VERB_01630
        {
          get { return _verb_01630;}          
        }

        const string _verb_01605 = "Handling for existing file( {0}) started.";
        public static string VERB_01605
        {
          get { return _verb_01605;}          
        }

        /// <summary>
        /// The text is identical to Plugin.VERB_001615, with the old name at {0} and the new name
        /// at {1}.
        /// </summary>
        const string _verb_01606 = "File renamed from {0} to {1}.";
        public static string VERB_01606
        {
          get { return _verb_01606;}          
        }

        /// <summary>
        /// Takes two arguments, the chunk count at {0} and the target path at {1}. VERB_01611
        /// follows with one argument; a bool prints as True or False.
        /// </summary>
        const string _verb_01610 = "Merge {0} file chunks into target file path ({1}).";
        public static string VERB_01610
        {
          get { return _verb_01610;}          
        }

        const string _verb_01611 = "Uploaded file chunks complete? {0}";
        public static string VERB_01611
        {
          get { return _verb_01611;}          
        }
        
        const string _verb_01620 = "Save stream of file {0} to storage location ({1}).";
        public static string VERB_01620
        {
          get { return _verb_01620;}          
        }        

        const string _info_00699 = "Core POST method executed with success. {0} file(s) stored.";
        public static string INFO_00699
        {
          get { return _info_00699;}
        }

        const string _scop_00800 = "Plugin execution";
        public static string SCOP_00800
        {
          get { return _scop_00800;}
        }

        const string _verb_00319 = "Check permissions of CORS request from {0} succeeded.";
        public static string VERB_00319
        {
          get { return _verb_00319;}
        }

        const string _verb_01640 = "Copy file {0} to copy location {1}.";
        public static string VERB_01640
        {
          get { return _verb_01640;}
        }

        /// <summary>
        /// The event handler texts from VERB_03000 to VERB_03900 are numbered in steps of 100.
        /// Those for AuthorizeRequest, GetFilesRequest, DeleteFilesRequest, StoreFileRequest and
        /// PostProcessing take one argument inside the brackets; the others have none.
        /// </summary>
        const string _verb_03000 = "Executing registered event handlers (ConfigurationLoaded).";
        public static string VERB_03000
        {
          get { return _verb_03000;}
        }

        const string _verb_03100 = "Executing registered event handlers (PreInitialization).";
        public static string VERB_03100
        {
          get { return _verb_03100;}
        }

        const string _verb_03200 = "Executing registered event handlers (IncomingRequestStarted).";
        public static string VERB_03200
        {
          get { return _verb_03200;}
        }

        const string _verb_03300 = "Executing registered event handlers (AuthorizeRequest {0}).";
        public static string VERB_03300
        {
          get { return _verb_03300;}
        }

        const string _verb_03400 = "Executing registered event handlers (GetFilesRequest {0}).";
        public static string VERB_03400
        {
          get { return _verb_03400;}
        }

        const string _verb_03500 = "Executing registered event handlers (DeleteFilesRequest {0}).";
        public static string VERB_03500
        {
          get { return _verb_03500;}
        }

        const string _verb_03600 = "Executing registered event handlers (StoreFileRequest {0}).";
        public static string VERB_03600
        {
          get { return _verb_03600;}
        }

        const string _verb_03700 = "Executing registered event handlers (PipelineExceptionOccured).";
        public static string VERB_03700
        {
          get { return _verb_03700;}
        }

        const string _verb_03800 = "Executing registered event handlers (OutgoingResponseCreated).";
        public static string VERB_03800
        {
          get { return _verb_03800;}
        }

        const string _verb_03900 = "Executing registered event handlers (PostProcessing {0}).";
        public static string VERB_03900
        {
          get { return _verb_03900;}
        }

        const string _warn_0035170 = "User roles could not be retrieved from security provider.";
        public static string WARN_0035170
        {
          get { return _warn_0035170;}
        }

        const string _warn_0035470 = "Authorization for request denied due to security settings";
        public static string WARN_0035470
        {
          get { return _warn_0035470;}
        }

        /// <summary>
        /// Has no slots. It names the settings FilesRoot and webFilesRoot directly, so renaming
        /// those settings means editing this text.
        /// </summary>
        const string _warn_0050170 = "FilesRoot is an absolute path.Set webFilesRoot to the name of the virtual directory (IIS).";
        public static string WARN_0050170
        {
          get { return _warn_0050170;}
        }
    }
}
