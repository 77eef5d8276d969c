-- Databases may be locked only while no one but sa or DYNSA (and this session) is connected.
set @OkToLock = case when exists (select * from sys.dm_exec_sessions where is_user_process = 1 and session_id <> @@spid and login_name not in ('sa', 'DYNSA')) then 0 else 1 end;
